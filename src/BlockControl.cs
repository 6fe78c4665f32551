/*
 * Controls one falling obstacle. Each frame it moves it along local y by the shared
 * GameManager.speed. Once it drops below y = -8, it jumps back to a fixed spawn point and shows
 * one of five randomly chosen variants.
 */
using UnityEngine;

public class BlockControl : MonoBehaviour
{
    public GameObject cameraObj;
    public GameObject bigBlock;
    public GameObject littleBolck;
    public GameObject leftBlock;
    public GameObject rightBlock;
    public GameObject doubleBlock;

    Vector3 recyclePos = new Vector3(0,17,-2);


	// Use this for initialization
	void Awake () {
	
	}


	void Start () {

        ResetBlock();

	}
	
	// Update is called once per frame
	void Update () {

        MoveDown();
        RecycleBlock();

	}

    void MoveDown()
    {
        // Scaling by frame time keeps the motion frame-rate independent, and EndGame setting speed
        // to 0 freezes every block; the direction follows the sign of speed.
        this.transform.Translate(0, GameManager.speed * Time.deltaTime, 0);
    }

    void RecycleBlock()
    {
        if (transform.position.y < -8 )
        {
            
            transform.position = recyclePos;
            ResetBlock();
        }
    }

    void ResetBlock()
    {

        // With int arguments Random.Range excludes the upper bound, so this yields 0 to 4, one
        // value per case.
        switch (Random.Range(0, 5))
        {
            case 0:
                SetObjActive(bigBlock);
                 break;

            case 1:
                SetObjActive(doubleBlock);
                break;

            case 2:
                SetObjActive(leftBlock);
                break;

            case 3:
                SetObjActive(rightBlock);
                break;

            case 4:
                SetObjActive(littleBolck);
                break;
        }
    }

    /// <summary>
    /// Hides all five variants before showing the chosen one, so after each reset exactly one of
    /// them is visible.
    /// </summary>
    void SetObjActive( GameObject obj)
    {
        bigBlock.SetActive(false);
        doubleBlock.SetActive(false);
        leftBlock.SetActive(false);
        rightBlock.SetActive(false);
        littleBolck.SetActive(false);

        obj.SetActive(true);

    }
}
