/*
 * Component for a sub-widget inside a UILayer. OnLoadItem records the owning layer, then walks the
 * item's hierarchy depth-first: it hands each node to OnAssignNode, wires a click listener onto
 * each node with a UIButton, and collects BoxColliders so OnTouch can switch input on or off.
 * Clicks reach the layer prefixed with the item's object name.
 */
using UnityEngine;
using System.Collections.Generic;

// UiItem 是UILayer下的节点
// 解析代码采用 UILayer 相同规则
public class UIItem : MonoBehaviour
{
    public UILayer mParent;
    // 检测用
    private List<BoxCollider> BoxList = new List<BoxCollider>();

    public void OnLoadItem(UILayer layer)
    {
        mParent = layer;
        OnInitNode(gameObject);
    }


    // 解析UI节点
    private void OnInitNode(GameObject obj)
    {
        OnAssignNode(obj.name, obj);

        if (obj.GetComponent<UIButton>() != null)
        {
            UIEventListener Listener = obj.AddComponent<UIEventListener>();
            Listener.onClick = OnClick;
        }

        if (obj.GetComponent<BoxCollider>() != null)
        {
            BoxList.Add(obj.GetComponent<BoxCollider>());
        }

        for (int i = 0; i < obj.transform.childCount; i++)
        {
            OnInitNode(obj.transform.GetChild(i).gameObject);
        }
    }

    public void OnTouch(bool isTouch)
    {
        for (int i = 0; i < BoxList.Count; i++)
        {
            BoxList[i].enabled = isTouch;
        }
    }

    private void OnClick(GameObject obj)
    {
        OnButtonClick(obj.name, obj);
    }

    // 锻造节点  需要重写
    public virtual void OnAssignNode(string name, GameObject obj)
    {
    }

    // 这里添加 把节点的UI层级也拼接上去
    public virtual void OnButtonClick(string name, GameObject obj)
    {
        // Example: a "btn_ok" node inside an item named "level3" reaches the layer as
        // "level3/btn_ok". mParent must already be set by OnLoadItem.
        mParent.OnButtonClick(this.gameObject.name + "/" + name, obj);
    }
}
