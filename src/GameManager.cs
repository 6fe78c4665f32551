/*
 * Runs the round lifecycle and the state other scripts share: the static speed read by every
 * block, the score, and the best score and mute flag stored in PlayerPrefs. StartScreen calls
 * StartGame. That runs Guide, which resets positions, hides the menu and shows a tip on a first
 * play, then runs GuideFinish to activate the cubes and set speed. CubeControl calls CountScore,
 * which raises speed every tenth point. Cube calls EndGame, which saves the best score, zeroes
 * speed, shakes the camera and, one second later, runs GameOver to bring the menu back.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour
{

    public tk2dSlicedSprite muteImage;

    public GameObject[] blocks;
    public GameObject leftCube;
    public GameObject rightCube;
    public GameObject chain;

    public GameObject startScreen;
    public GameObject tip;

    public GameObject cameraObj;
    public tk2dTextMesh scoreText;
    public int scoreNum = 0;

    public float accNum;
    public float Speed;

    /// <summary>
    /// Static so blocks read it without a reference; it stays 0 until GuideFinish copies Speed in,
    /// and EndGame sets it back to 0.
    /// </summary>
    public static float speed;
    public static float accnum;

    public AudioClip menu;
    public AudioClip game;
    public AudioClip tenGoal;

    /// <summary>
    /// Filled by each enabled Cube's StopPar; GuideFinish invokes it to stop trail effects left
    /// from the previous round.
    /// </summary>
    public delegate void stopPar();
    public static stopPar stoppar;

    private bool muteing = false;

    private float volumeNum;

    public bool gameOn = true;


	// Use this for initialization
	void Awake () {

        _instance = this;
        // Stored as 1 for sound on or 0 for muted; a missing key reads as 1.
        volumeNum = PlayerPrefs.GetInt("VolumeNum", 1);
        if (volumeNum == 0f)
        {
            AudioListener.volume = 0f;
            muteing = true;
            muteImage.SetSprite("UI-M1");
        }
        else if (volumeNum == 1f)
        {
            AudioListener.volume = volumeNum;
            muteing = false;
            muteImage.SetSprite("UI-M2");
        }

        // Grows this object's y scale to 1 over 0.5 s with an overshooting ease.
        iTween.ScaleTo(gameObject, iTween.Hash(
            "y", 1f,
            "time",0.5f,
            "easetype","easeOutBack"
            ));
	}

    public static GameManager _instance = null;
	
    void Start()
    {
        
        // accnum takes the inspector value from Start onward and is what AccSpeed adds.
        accnum = accNum;
    }


	// Update is called once per frame
	void Update () {
	
	}

    public static void AccSpeed()
    {
        speed += accnum;
    }

    public void CountScore()
    {
        scoreNum += 1;
        scoreText.text = scoreNum + "";

        // Every tenth point adds accnum to speed: with Speed 3 and accNum 0.5, speed is 3.5 after
        // ten points and 4 after twenty.
        if(scoreNum % 10 == 0 && scoreNum !=0)
        {
            AccSpeed();
            audio.PlayOneShot(tenGoal);
        }

    }

    public void EndGame()
    {
        // Saves the best score while scoreNum still holds this round's value; the later speed = 0
        // freezes every block in place.
        SetScore();
        gameOn = false;
        speed = 0;

        iTween.Stop(leftCube);
        iTween.Stop(rightCube);

        chain.GetComponent<Xft.XffectComponent>().DeActive();
        

        iTween.ShakePosition(cameraObj, iTween.Hash(
            "x",0.2f,
            "y",0.2f
            ));

        // GameOver runs one second later, leaving the shake and explosion that long on screen.
        Invoke("GameOver", 1f);

        
        
        
    }

    public void StartGame()
    {

        StartCoroutine(Guide());

    }

    void GuideFinish()
    {

        scoreText.text = "0";
        gameOn = true;
        speed = Speed;

        leftCube.SetActive(true);
        rightCube.SetActive(true);
        chain.SetActive(true);

        leftCube.renderer.enabled = true;
        rightCube.renderer.enabled = true;

        scoreText.gameObject.SetActive(true);
        scoreNum = 0;
        scoreText.text = scoreNum + "";

        Debug.Log(scoreNum);

        // Calls StopPar on every subscribed Cube; the cubes were activated just above, so their
        // OnEnable subscriptions are already in place.
        stoppar();

    }

    void CloseStartScreen()
    {
        startScreen.SetActive(false);

        
       
    }

    public void GameOver()
    {
        audio.Stop();
        audio.clip = menu;
        audio.Play();
        
        leftCube.SetActive(false);
        rightCube.SetActive(false);

        scoreText.gameObject.SetActive(false);

        startScreen.SetActive(true);
        StartScreen._instance.SetBestScore();

        StartScreen._instance.GameOffAnim();

        
    }

    void ReSetPos()
    {
        
        for (int i = 0; i < blocks.Length; i++)
        {
            // Stacks the blocks 5 units apart from y = 10: block 0 at 10, block 1 at 15, block 2
            // at 20.
            blocks[i].transform.position = new Vector3(0, 10 + 5 * i, -2);
        }
        leftCube.transform.localPosition = new Vector3(-0.3f, 0, 0);
        rightCube.transform.localPosition = new Vector3(0.3f, 0, 0);
    }

    public void Mute()
    {
        // Toggles the mute state and persists it under the same 1/0 key that Awake reads.
        if (muteing)
        {
            
            AudioListener.volume = 1f;
            PlayerPrefs.SetInt("VolumeNum",1);
            muteImage.SetSprite("UI-M2");

            muteing = false;
        }
        else
        {
            AudioListener.volume = 0f;
            PlayerPrefs.SetInt("VolumeNum", 0);
            muteImage.SetSprite("UI-M1");

            muteing = true;
        }
        
    }

    void SetScore()
    {
        // A missing key reads as 0, so any positive first score is saved.
        int historyScore = PlayerPrefs.GetInt("HistoryScore");

        if (scoreNum > historyScore)
        {
            historyScore = scoreNum;
            
            PlayerPrefs.SetInt("HistoryScore",historyScore);
            
        }

    }

    IEnumerator Guide()
    {

        ReSetPos();

        audio.Stop();
        audio.clip = game;
        audio.Play();

        StartScreen._instance.GameOnAnim();
        Invoke("CloseStartScreen",0.2f);
        
        // A stored best of 0 counts as a first play: the tip shows for 4 s, shrinks over 0.3 s,
        // then hides before play begins.
        if (PlayerPrefs.GetInt("HistoryScore", 0) == 0)
        {
            tip.SetActive(true);
            iTween.ScaleTo(tip, iTween.Hash(
            "y", 1,
            "time", 0.3f
            ));

            yield return new WaitForSeconds(4);

            iTween.ScaleTo(tip, iTween.Hash(
                "y", 0,
                "time", 0.3f
                ));

            yield return new WaitForSeconds(0.3f);

            tip.SetActive(false);
        }
        else
        {
            // When there is no tip, waits one frame before GuideFinish.
            yield return null;
        }

        GuideFinish();

    }


}
