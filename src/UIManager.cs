/*
 * Static stack of open UILayer screens. EnterUI disables input on the current top screen,
 * instantiates the prefab named after the layer type under "UI Root", parses it and calls OnEnter.
 * It then lifts all of the new screen's panels by UIOrder so each newer screen draws above older
 * ones. ExitCurrentUI pops the top screen and gives input back to the one below.
 */
using UnityEngine;
using System.Collections.Generic;

//UI管理器     UI管理器不进行排序 UI打开时Depth会加10  打开后就不再变动

public class UIManager
{
    public const string UIPath = "UIPrefabs/";
    //当前ui根节点
    public static Transform UIRoot = null;
    //当前ui深度
    public static int UIOrder = 1;
    //存放打开的UI
    public static List<UILayer> UIList = new List<UILayer>();

    //打开ui
    public static T EnterUI<T>() where T : UILayer
    {
        //查找ui根节点
        if (UIRoot == null)
        {
            // The root is looked up once and cached. Unity's null test on a destroyed Transform
            // makes it search again after the root is gone.
            UIRoot = GameObject.Find("UI Root").transform;
        }

        //屏蔽上一个点击事件
        if (UIList.Count > 0)
        {
            UIList[UIList.Count - 1].OnTouch(false);
        }

        //加载节点 提取名字
        Object obj = Resources.Load(UIPath + typeof(T).Name);
        GameObject ui = (GameObject)GameObject.Instantiate(obj);
        //指定父节点
        ui.transform.parent = UIRoot;
        ui.transform.localScale = new Vector3(1, 1, 1);
        ui.transform.localEulerAngles = Vector3.zero;

        //子节点
        T item = ui.AddComponent<T>();
        // OnLoadUI must run before OnEnter, because OnEnter code relies on fields that
        // OnAssignNode sets during the parse.
        item.OnLoadUI();
        item.OnEnter();

        //给UI一个层级
        UIPanel panel = ui.AddComponent<UIPanel>();
        panel.depth = 0;

        UIPanel[] childs = ui.GetComponentsInChildren<UIPanel>();
        for (int i = 0; i < childs.Length; i++)
        {
            // Example: the first screen's panels shift by 1 and the next screen's by 11. Only
            // ExitAllUI resets the counter, so ExitCurrentUI leaves it advanced.
            childs[i].depth = childs[i].depth + UIOrder;
        }
        //刷新层级叠加
        UIOrder += 10;
        //添加UI
        UIList.Add(item);
        return item;
    }



    //关闭当前ui
    public static void ExitCurrentUI()
    {
        // Requires at least one open screen.
        UIList[UIList.Count - 1].OnExit();
        GameObject.Destroy(UIList[UIList.Count - 1].gameObject);
        UIList.RemoveAt(UIList.Count - 1);
        if (UIList.Count > 0)
        {
            UIList[UIList.Count - 1].OnTouch(true);
        }
    }

    //关闭所有ui
    public static void ExitAllUI()
    {
        for (int i = 0; i < UIList.Count; i++)
        {
            UIList[i].OnExit();
            GameObject.Destroy(UIList[i].gameObject);
        }
        UIList.Clear();
        //重置UI深度
        UIOrder = 1;
    }
}
