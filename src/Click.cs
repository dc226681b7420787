/*
 * Plays one assigned click sound whenever its public method is called.
 */
using UnityEngine;

public class Click : MonoBehaviour {
    public AudioSource click;

    public void OdegrajDzwiek()
    {
        click.Play();
    }
}
