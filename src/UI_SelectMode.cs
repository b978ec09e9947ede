/*
 * Mode menu. Each button clears the UI stack and opens its matching screen, and back, from the
 * button or Escape, returns to the main menu.
 */
using UnityEngine;

public class UI_SelectMode : UILayer
{
    public override void OnEnter()
    {
        base.OnEnter();
	}
	public override void OnExit()
	{
        base.OnExit();
	}

    public override void OnBack()
    {
        UIManager.ExitAllUI();
        UIManager.EnterUI<UI_MainMenu>();
    }

    public override void OnButtonClick(string name, GameObject obj)
	{
		switch (name)
		{
            // Closing every open layer first also resets UIManager's depth counter to 1 before the
            // new screen opens.
            case "btn_level":
                UIManager.ExitAllUI();
                UIManager.EnterUI<UI_SelectLevel>();
                break;
            case "btn_exist":
                UIManager.ExitAllUI();
                UIManager.EnterUI<UI_SelectExistsMode>();
                break;
            case "btn_back":
                OnBack();
                break;

		}
	}
	public override void OnAssignNode(string name, GameObject obj)
	{
        base.OnAssignNode(name, obj);
	}
}
