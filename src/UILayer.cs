/*
 * Base component for a full screen of UI. OnLoadUI walks the screen's hierarchy depth-first,
 * passing each node to OnAssignNode, hooking clicks on UIButton nodes to OnButtonClick, and
 * collecting BoxColliders; subclasses fill in the virtual hooks. Child items created later are
 * tracked in ItemList. OnTouch blocks or restores input on the layer's own colliders, on each
 * item, and on the Escape key.
 */
using UnityEngine;
using System.Collections.Generic;

// UI命名规则 : UI_XXX
// UI加载规则 XXX_XXX
public class UILayer : MonoBehaviour
{
    // 屏蔽操作
    public bool mUITouch = true;
    // 检测用
    private List<BoxCollider> BoxList = new List<BoxCollider>();

    // 管理子Item  
    private List<UIItem> ItemList = new List<UIItem>();
    
    public void OnLoadUI()
    {
        OnInitNode(gameObject);
    }

    /// <summary>
    /// Escape calls OnBack only while touch is enabled, so a layer covered by another screen
    /// ignores it. OnUpdate runs every frame regardless.
    /// </summary>
    void Update()
    {
        // 也 返回按键
        if (mUITouch && Input.GetKeyDown(KeyCode.Escape))
        {
            OnBack();
        }
        OnUpdate();
    }

    // 解析UI节点
    private void OnInitNode(GameObject obj)
    {
        // A node is assigned before its children, so the root GameObject's name is the first one
        // passed to OnAssignNode.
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
    private void OnClick(GameObject obj)
    {
        OnButtonClick(obj.name, obj);
    }

    /// <summary>
    /// 创建UIItem
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="name">创建时储存名字</param>
    /// <param name="prefabsName">命名规则  父节点名_节点名</param>
    /// <param name="parent"></param>
    /// <returns></returns>
    public T CreateUIItem<T>(string name, string prefabsName, Transform parent) where T : UIItem
    {
        // The prefab path is UIPrefabs/ plus prefabsName, relative to a Resources folder.
        Object obj = Resources.Load("UIPrefabs/" + prefabsName);
        return CreateUIItem<T>(name, obj, parent);
    }


    /// <summary>
    /// 创建UIItem
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="name">创建时储存名字</param>
    /// <param name="obj">UI节点对象</param>
    /// <param name="parent"></param>
    /// <returns></returns>
    public T CreateUIItem<T>(string name, Object obj, Transform parent) where T : UIItem
    {
        // The clone is renamed to name so RemoveUIItem can find it, reparented, and activated even
        // if the template was inactive. Its scale and rotation are reset while its local position
        // is kept. The item is parsed through OnLoadItem before it is tracked.
        GameObject ui = Instantiate(obj) as GameObject;
        ui.SetActive(true);
        ui.name = name;
        ui.transform.parent = parent;
        ui.transform.localScale = new Vector3(1, 1, 1);
        ui.transform.localEulerAngles = Vector3.zero;
        T item = ui.AddComponent<T>();
        item.OnLoadItem(this);
        ItemList.Add(item);
        return item;
    }

    // 以名字移除对应Item
    public void RemoveUIItem(string name)
    {
        // Removes only the first item whose object has this name; with no match the list is left
        // unchanged.
        for (int i = 0; i < ItemList.Count; i++)
        {
            if (ItemList[i].name == name)
            {
                Destroy(ItemList[i].gameObject);
                ItemList.RemoveAt(i);
                return;
            }
        }
    }

    //移除所有Item
    public void RemoveAllUIItem()
    {
        for (int i = 0; i < ItemList.Count; i++)
        {
            Destroy(ItemList[i].gameObject);
        }
        ItemList.Clear();
    }

    public void OnTouch(bool isTouch)
    {
        // mUITouch also gates the Escape key in Update.
        mUITouch = isTouch;
        for (int i = 0; i < BoxList.Count; i++)
        {
            BoxList[i].enabled = isTouch;
        }

        for (int i = 0; i < ItemList.Count; i++)
        {
            ItemList[i].OnTouch(isTouch);
        }
    }

    public virtual void OnBack()
    {

    }
    public virtual void OnUpdate()
    {

    }

    public virtual void OnEnter()
    {

    }
    public virtual void OnExit()
    {

    }

    // 锻造节点  需要重写
    public virtual void OnAssignNode(string name, GameObject obj)
    {
    }
    public virtual void OnButtonClick(string name, GameObject obj)
    {
    }
}
