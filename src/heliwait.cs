/// <summary>
/// Plays a timed intro as a coroutine. It hides the player, shows cam1 for 5 seconds, cam2 for 3,
/// then cam1 for 2. After those 10 seconds it deactivates the helicopter and reactivates the
/// player.
/// </summary>
public class heliwait : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject heli;
    public UnityEngine.GameObject cam1;
    public UnityEngine.GameObject cam2;
    public UnityEngine.GameObject playermobile;
    public UnityEngine.AudioClip helisound;
    public UnityEngine.AudioClip enemysound;

    public virtual System.Collections.IEnumerator Start() {
        playermobile.SetActive(false);
        cam1.SetActive(true);
        cam2.SetActive(false);
        yield return new UnityEngine.WaitForSeconds(5f);
        cam1.SetActive(false);
        cam2.SetActive(true);
        yield return new UnityEngine.WaitForSeconds(3f);
        cam1.SetActive(true);
        cam2.SetActive(false);
        yield return new UnityEngine.WaitForSeconds(2f);
        heli.SetActive(false);
        playermobile.SetActive(true);
    }

    public virtual void Update() {
    }

    public virtual void Main() {
    }
}
