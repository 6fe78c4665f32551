/*
 * Each frame, stretches the chain effect's "line" layer along y to the horizontal gap between the
 * effect and the target, so the chain spans both points.
 */
using UnityEngine;

public class ChainController : MonoBehaviour {

    public static ChainController _instance;
    public Xft.XffectComponent magicChain;
    public Transform target;
    float distance;
    Vector2 scale;

    void Start()
    {
        _instance = this;
    }

	// Update is called once per frame
	void Update () {
	
        SetChain();
	}

    void SetChain()
    {
        distance = target.transform.position.x - magicChain.transform.position.x;
        scale = new Vector2(1f, distance);

        magicChain.SetScale(scale, "line");
        
    }
}
