/*
 * Runs the menu screen. It routes the start, share, mute and feedback buttons to GameManager or
 * EasySDK and shows the best and last scores. It collapses the menu elements when a round starts
 * and grows them back when it ends. GameManager drives GameOnAnim, GameOffAnim and SetBestScore
 * through the static _instance.
 */
using UnityEngine;

public class StartScreen : MonoBehaviour {

    public static StartScreen _instance;

    public tk2dUIItem start_B;
    public tk2dUIItem share_B;

    public tk2dUIItem mute_B;
    public tk2dUIItem feed_B;

    public GameObject logo;
    public GameObject bestBoard;

    public tk2dTextMesh bestText;
    public tk2dTextMesh FinalText;
	// Use this for initialization
	void Start () {

        // SetBestScore reads GameManager._instance, which GameManager assigns in Awake, before
        // Start runs.
        SetBestScore();

        _instance = this;
	}

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    void OnEnable()
    {
        // Handlers are added on enable and removed on disable, so a hidden menu ignores clicks and
        // re-enabling never registers twice.
        start_B.OnClickUIItem += OnClick;
        share_B.OnClickUIItem += OnClick;
        mute_B.OnClickUIItem += OnClick;
        feed_B.OnClickUIItem += OnClick;
    }

    void OnDisable()
    {
        start_B.OnClickUIItem -= OnClick;
        share_B.OnClickUIItem -= OnClick;
        mute_B.OnClickUIItem -= OnClick;
        feed_B.OnClickUIItem -= OnClick;
    }

    void OnClick(tk2dUIItem item)
    {
        if (item == start_B)
        {
            GameManager._instance.StartGame();
        }
        else if (item == mute_B)
        {
            GameManager._instance.Mute();
        }
        else if (item == share_B)
        {
            // The shared message embeds the stored best score.
            EasySDK.CallShare("骚年你见过特效这么华丽的游戏吗？我可是拿下了" + PlayerPrefs.GetInt("HistoryScore") + "的高分，特效太爽了，停不下来啊！");
        }
        else if (item == feed_B)
        {
            EasySDK.CallFeedBack();
        }

    }

    public void GameOnAnim()
    {
        GameOnMove(logo);
        GameOnMove(bestBoard);
        GameOnMove( mute_B.gameObject);
        GameOnMove( feed_B.gameObject);
        GameOnMove(start_B.gameObject);
    }

    public void GameOffAnim()
    {
        GameOffMOve(logo);
        GameOffMOve(bestBoard);
        GameOffMOve(mute_B.gameObject);
        GameOffMOve(feed_B.gameObject);
        GameOffMOve(start_B.gameObject);
    }

    /// <summary>
    /// Grows y back to 1 over 0.5 s with overshoot; GameOnMove instead collapses y to 0 in 0.2 s,
    /// ignoring time scale.
    /// </summary>
    void GameOffMOve(GameObject obj){

        iTween.ScaleTo(obj, iTween.Hash(
        "y", 1f,
        "time", 0.5f,
        "easetype", "easeOutBack"
        ));
    }

    void GameOnMove(GameObject obj)
    {
        iTween.ScaleTo(obj, iTween.Hash(
        "y", 0f,
        "time", 0.2f,
            "ignoretimescale",true
        ));
    }

    public void SetBestScore()
    {
        bestText.text = PlayerPrefs.GetInt("HistoryScore") + "";
        // Shows the last round's score, which scoreNum keeps until the next GuideFinish resets it.
        FinalText.text =GameManager._instance.scoreNum+ "";
    }

}
