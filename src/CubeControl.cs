/*
 * Moves the left and right cubes sideways from touch or arrow-key input while GameManager reports
 * the game running, and scores a point whenever this object leaves a "Line" trigger. The pair
 * rests at local x = -0.3 and 0.3. One touch or key shifts both by orgPos toward that side, and
 * two touches on opposite sides spread them apart. Every move is an iTween MoveTo at moveSpeed,
 * and running tweens are stopped on a new press. Each move also tries to start a random movement
 * clip.
 */
using UnityEngine;
using System;

public class CubeControl : MonoBehaviour {

    public Xft.XffectComponent LUpPar;
    public Xft.XffectComponent LDownPar;
    public Xft.XffectComponent RUpPar;
    public Xft.XffectComponent RDownPar;

	public GameObject leftCube;
	public GameObject rightCube;
    public float orgPos;
    public float moveSpeed;
    public AudioClip[] moveClip;

    private Vector3 pos1;
    private Vector3 pos2;
    private int touchNum;
    private float pos;

	// Use this for initialization
	void Start () {

        
		
	}
	
	// Update is called once per frame
	void Update () {

        // Input is read only during play, so once EndGame clears gameOn no new tweens are started.
        if (GameManager._instance.gameOn)
        {
            GetPos();
            KeyBoardMove();
        }
        

	}

    void OnTriggerExit2D(Collider2D item)
    {
        if (item.gameObject.tag == "Line")
        {
            GameManager._instance.CountScore();
        }
    }

    void OnEnable()
    {
        // The four effects are switched off on both enable and disable, so each activation starts
        // with them off.
        LUpPar.DeActive();
        LDownPar.DeActive();
        RUpPar.DeActive();
        RDownPar.DeActive();
    }

    void OnDisable()
    {
        LUpPar.DeActive();
        LDownPar.DeActive();
        RUpPar.DeActive();
        RDownPar.DeActive();
    }

    void GetPos()
    {
        
        touchNum = Input.touchCount;
        
        if (touchNum == 0)
        {
            // With no touches, a return tween is issued on every frame where either cube is off
            // its rest x.
            if (rightCube.transform.position.x != 0.3f ||
                leftCube.transform.position.x != -0.3f)
            {
                BackToZero();
            }
            
        }
       else if (touchNum == 1)
        {
            
            // Converts the touch's screen position to world space; x >= 0 counts as the right side
            // and x < 0 as the left.
            pos1 = ChangeToWorldPos(Input.GetTouch(0).position);		
            
            // Stopping the running tweens on a new press lets the next MoveTo start from the
            // cubes' current position rather than against a return tween.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                iTween.Stop(leftCube);
                iTween.Stop(rightCube);
            }
			
			if (pos1.x >= 0)
            {
                pos = orgPos;
                OneTouchMove(pos);
            }
            else if (pos1.x < 0)
            {
                pos = -1 * orgPos;
                OneTouchMove(pos);
            }

            // Sends the cubes home on the frame the finger lifts.
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                BackToZero();
            }

        }
       else if (touchNum == 2)
        {
            
            pos1 = ChangeToWorldPos(Input.GetTouch(0).position);
            pos2 = ChangeToWorldPos(Input.GetTouch(1).position);

            // Two fingers on the same side act like a single touch on that side.
            if (pos1.x >= 0 && pos2.x >=0)
            {
                OneTouchMove(orgPos);
            }
            else if(pos1.x<0 && pos2.x <0)
            {
                OneTouchMove(-1*orgPos);
            }

            else if (pos1.x >= 0 && pos2.x < 0)
            {
                // Opposite sides spread the pair: with orgPos = 1, the left cube goes to x = -1.3
                // and the right to 1.3. The same targets are used whichever touch is on which
                // side.
                TwoTouchMove(-1 * orgPos - 0.3f, orgPos + 0.3f);
            }

            else if (pos1.x < 0 && pos2.x >= 0)
            {
                TwoTouchMove(-1*orgPos - 0.3f, orgPos + 0.3f);
            }
            
            
            // Returns home only when both touches end in the same frame.
            if (Input.GetTouch(0).phase == TouchPhase.Ended
                && Input.GetTouch(1).phase == TouchPhase.Ended)
            {
                BackToZero();
            }
        } 
        
   
    }

    //camera转换成2dworld
    Vector3 ChangeToWorldPos(Vector3 camerePos)
    {
        return Camera.main.ScreenToWorldPoint(camerePos);     
        
    }

    void KeyBoardMove()
    {

        // GetKeyDown is true only on the press frame, so tweens are stopped once per press rather
        // than every held frame.
        if (Input.GetKeyDown(KeyCode.LeftArrow) ||
            Input.GetKeyDown(KeyCode.RightArrow))
        {

            iTween.Stop(leftCube);
            iTween.Stop(rightCube);

        }

        // Left is checked first, so holding both arrows moves left.
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            pos = -1 * orgPos;

            OneTouchMove(pos);
        }
        else if (Input.GetKey(KeyCode.RightArrow))
        {
            pos = orgPos;

            OneTouchMove(pos);
        }
        else if (Input.GetKeyUp(KeyCode.LeftArrow) ||
            Input.GetKeyUp(KeyCode.RightArrow))
        {

            BackToZero();


        }

    }

    /// <summary>
    /// Keeps the cubes 0.6 apart and centres the pair on pos in local space: pos = 0.8 sends left
    /// to 0.5 and right to 1.1.
    /// </summary>
    void OneTouchMove( float pos)
    {
        iTween.MoveTo(leftCube, iTween.Hash(
            "x", pos - 0.3f,
            "speed", moveSpeed,
            "islocal", true
                ));

        iTween.MoveTo(rightCube, iTween.Hash(
           "x", pos + 0.3f,
           "speed", moveSpeed,
           "islocal", true
               ));

        PlaySound();
    }

    void TwoTouchMove(float leftpos,float rightpos)
    {
        iTween.MoveTo(leftCube, iTween.Hash(
            "x", leftpos,
            "speed", moveSpeed,
            "islocal", true
                ));

        iTween.MoveTo(rightCube, iTween.Hash(
           "x", rightpos,
           "speed", moveSpeed,
           "islocal", true
               ));

        PlaySound();
    }

    void BackToZero()
    {

        iTween.MoveTo(leftCube, iTween.Hash(
            "x", -0.3f,
            "speed", moveSpeed,
            "islocal", true
                ));

        iTween.MoveTo(rightCube, iTween.Hash(
           "x", 0.3f,
           "speed", moveSpeed,
           "islocal", true
               ));

        PlaySound();


    }

    void PlaySound()
    {
        // The index is 0 to 2, so moveClip needs three clips. Play is only started when nothing is
        // playing and the game is on.
        audio.clip = moveClip[UnityEngine.Random.Range(0,3)];

        if(!audio.isPlaying && GameManager._instance.gameOn)
        {
            audio.Play();
        }

    }
}
