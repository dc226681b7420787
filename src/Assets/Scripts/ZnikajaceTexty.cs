/*
 * Shows a text at a point at full opacity; each Update then lowers its alpha by deltaTime /
 * czasZnikania until it reaches 0 and hides it, and Zgas hides it at once.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts
{
    /// <summary>
    /// The "+N" text shown at the point of a save; it fades out over czasZnikania seconds.
    /// </summary>
    public class ZnikajaceTexty : MonoBehaviour
    {
        public Text tekst;
        public float czasZnikania = 0.6f;
        float alfa;

        public void Rozblysk(Vector3 poz, string napis)
        {
            tekst.transform.position = poz;
            tekst.text = napis;
            alfa = 1;
            UstawAlfe();
            tekst.gameObject.SetActive(true);
        }

        public void Zgas()
        {
            alfa = 0;
            tekst.gameObject.SetActive(false);
        }

        void Update()
        {
            if (alfa <= 0) return;
            // With 1/60 s frames and 0.6 s, alpha falls 1/36 a frame, gone after about 36 frames.
            alfa = Mathf.Clamp01(alfa - Time.deltaTime / czasZnikania);
            UstawAlfe();
            if (alfa == 0) Zgas();
        }

        void UstawAlfe()
        {
            Color c = tekst.color;
            c.a = alfa;
            tekst.color = c;
        }
    }
}
