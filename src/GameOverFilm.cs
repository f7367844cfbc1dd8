/*
 * Game-over overlays: OpenGameOver shows a panel with a black filter that fades out and back in
 * over 15 seconds, and OpenBadEndGameOver shows the bad-end panel, then loads the ending scene
 * after 12 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverFilm : MonoBehaviour
{

    public GameObject Panel;
    public Image BlackFilter;
    public GameObject BadEndPanel;


    // Use this for initialization
    void Start()
    {

    }

    public void OpenGameOver(){
        SetColorAlpha(1f);
        Panel.SetActive(true);
        // The filter stays opaque for 2 s, clears over 3 s, stays clear until 8 s and is dark
        // again by 11 s; iTween calls SetColorAlpha by name at each step.
        iTween.ValueTo (this.gameObject,iTween.Hash("from",1,"to",0,"time",3,"delay",2,"easetype",iTween.EaseType.linear,"onupdate","SetColorAlpha"));
        iTween.ValueTo (this.gameObject,iTween.Hash("from",0,"to",1,"time",3,"delay",8,"easetype",iTween.EaseType.linear,"onupdate","SetColorAlpha"));

        AsyncManager.AddDelayedAction(15f,() => {
            Panel.SetActive(false);
        });
    }

    void SetColorAlpha(float a){
        BlackFilter.color = new Color (0f,0f,0f,a);
    }

    public void OpenBadEndGameOver(){
        BadEndPanel.SetActive(true);
        AsyncManager.AddDelayedAction(12f,() => {
            AudioListener.pause = false;
            Application.LoadLevel ("ending");
        });
            
    }
}
