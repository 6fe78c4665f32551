/*
 * Logs the rotation of the assigned effect layer's transform once at start and does nothing else.
 */
using UnityEngine;

public class ParContorol : MonoBehaviour {

    public Xft.EffectLayer parEffect;
    private Vector3 parDir;
    

	// Use this for initialization
	void Awake () {

        
        
	}
	
	void Start () {

        Debug.Log(parEffect.transform.rotation);
	}

    void Update()
    {
        
    }	
}
