/*
 * Shows a policy consent dialog drawn from a Flash asset on the overlay stage, or skips straight
 * to scene 1 when consent was stored before. Start reads the saved flag from PlayerPrefs. When the
 * flag is set, it shows the loading clip and loads the next scene. Otherwise it centres the
 * dialogs and wires mouse-up handlers to them. Agreeing saves the flag and loads scene 1.
 * Declining reveals a cancel dialog, which a tap on it hides again.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.events;

public class PolicyMenu : MonoBehaviour {
    Stage myStage;
    MovieClip myUI;
    MovieClip policyWindow;
    MovieClip cancelWindow;
    MovieClip nowLoading;
    MovieClip okBtn;
    MovieClip cancelBtn;
    int hasAgreedPolicy;
    // Use this for initialization
    void Start () {

        // With no overlay camera there is no stage, so the menu stays unbuilt and no scene is
        // loaded.
        if (MovieClipOverlayCameraBehaviour.instance == null) 
        {
            return;
        }

        myStage = MovieClipOverlayCameraBehaviour.instance.stage;
        myUI = new MovieClip("Art/Policy.swf:All");
        myStage.addChild(myUI);

        policyWindow = myUI.getChildByName("policyDialog") as MovieClip;
        cancelWindow = myUI.getChildByName("cancelDialog") as MovieClip;
        nowLoading = myUI.getChildByName("nowLoading") as MovieClip;
        nowLoading.x = Screen.width / 2;
        nowLoading.y = Screen.height / 2;

        // GetInt gives 0 for a key never saved, so a first run shows the dialog.
        hasAgreedPolicy = PlayerPrefs.GetInt("PolicyPass");

        if(hasAgreedPolicy != 0) //한번 통과한 적이 있으면
        {
            cancelWindow.visible = false;
            policyWindow.visible = false;
            policyWindow.mouseEnabled = false;
            nowLoading.visible = true;

            Application.LoadLevel(1);
        }
        else
        {
            policyWindow.x = Screen.width / 2;
            policyWindow.y = Screen.height / 2;
            cancelWindow.x = policyWindow.x;
            cancelWindow.y = policyWindow.y;

            okBtn = policyWindow.getChildByName("okBtn") as MovieClip;
            cancelBtn = policyWindow.getChildByName("noBtn") as MovieClip;

            cancelWindow.addEventListener(MouseEvent.MOUSE_UP, OnTapCancelWindow);
            okBtn.addEventListener(MouseEvent.MOUSE_UP, OnTapOkBtn);
            cancelBtn.addEventListener(MouseEvent.MOUSE_UP, OnTapCancelBtn);

            cancelWindow.visible = false;
            cancelWindow.mouseEnabled = false;
            nowLoading.visible = false;
            nowLoading.mouseEnabled = false;
        }
    }

    void OnTapOkBtn(CEvent evt)
    {
        // Saved before loading so later launches skip the dialog.
        PlayerPrefs.SetInt("PolicyPass", 1);
        policyWindow.visible = false;
        cancelWindow.visible = false;
        nowLoading.visible = true;

        Application.LoadLevel(1);
    }

    void OnTapCancelBtn(CEvent evt)
    {
        cancelWindow.visible = true;
        cancelWindow.mouseEnabled = true;
    }

    void OnTapCancelWindow(CEvent evt)
    {
        cancelWindow.visible = false;
        cancelWindow.mouseEnabled = false;
    }

	// Update is called once per frame
	void Update () {
	
	}
}
