/*
 * Shows a splash image centred on a black background while the next scene in build order loads,
 * and stops drawing once Unity reports that loading has finished.
 */
using UnityEngine;
using System.Collections;

public class InitGameSplashScreen : MonoBehaviour {

    public Texture2D splash;
    private Texture2D background;
    private bool loading = true;

    void Start(){
        // A 2x2 texture of black pixels, stretched over the whole screen as the backdrop.
        background = new Texture2D(2, 2);
        background.SetPixels(new Color[]{Color.black, Color.black, Color.black, Color.black});
        background.Apply();
        StartCoroutine(Loading());
    }

    IEnumerator Loading(){
        yield return new WaitForSeconds(0.3f);
        Application.LoadLevel(Application.loadedLevel + 1);
        while (true){
            if(!Application.isLoadingLevel){
                loading = false;
            }
            yield return null;
        }
    }

    void OnGUI(){
        if(!loading){
            return;
        }
        float w = splash.width;
        float h = splash.height;
        // Wider images are scaled down to the screen width with their aspect kept; narrower ones
        // keep their size.
        if(w > Screen.width){
            float scale = Screen.width / w;
            w *= scale;
            h *= scale;
        }

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height),
                        background);
        GUI.DrawTexture(new Rect((Screen.width - w) / 2,
                                 (Screen.height - h) / 2, w, h),
                        splash);

    }
}
