/*
 * Handles one player cube's collisions. While it overlaps an object tagged "Slide", it runs two
 * trail effects and a random scrape sound. Touching a "Block" plays an explosion, hides its
 * renderers and ends the game through GameManager. While enabled it subscribes to
 * GameManager.stoppar, so the manager can cut its trails.
 */
using UnityEngine;

public class Cube : MonoBehaviour {

    private ParticleSystem endPar;
    public Xft.XffectComponent UpPar;
    public Xft.XffectComponent LowPar;

    public MeshRenderer lightRenderer;
    public MeshRenderer lightShadowRenderer;

    public AudioClip[] cicici;
    public AudioClip bombClip;
    
    void Start()
    {
        
        endPar = GetComponent<ParticleSystem>();
    }


	// Update is called once per frame
	void Update () {
	
        
	}

    void OnEnable()
    {
        // Re-shows the renderers that a Block hit hid, so a cube reactivated for a new round is
        // visible again.
        renderer.enabled = true;
        lightRenderer.enabled = true;
        lightShadowRenderer.enabled = true;
        GameManager.stoppar += StopPar;
    }

    void OnDisable()
    {
        GameManager.stoppar -= StopPar;
    }

    void OnTriggerEnter2D(Collider2D item)
    {
        
        if (item.gameObject.tag == "Slide")
        {
            UpPar.Active();
            LowPar.Active();

            // Integer Random.Range(0,3) picks index 0, 1 or 2, so cicici must hold at least three
            // clips.
            audio.clip = cicici[Random.Range(0,3)];

            PlayCicici();
        }
        else if (item.gameObject.tag == "Block")
        {
            audio.PlayOneShot(bombClip);
            
            renderer.enabled = false;
            lightRenderer.enabled = false;
            lightShadowRenderer.enabled = false;

            endPar.Play();
            GameManager._instance.EndGame();


        }


    }

    void OnTriggerExit2D(Collider2D item)
    {
        if (item.gameObject.tag == "Slide")
        {
            UpPar.StopSmoothly(0.5f);
            LowPar.StopSmoothly(0.5f);

            audio.Stop();
        }

    }


    void StopPar()
    {
        UpPar.StopEmit();
        LowPar.StopEmit();
    }

    void PlayCicici()
    {
        audio.Play();
    }
}
