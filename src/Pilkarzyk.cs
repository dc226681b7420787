/*
 * Moves the goalkeeper sideways by touch or mouse drag while a game is running, clamped between
 * two edge transforms. The grab offset is kept so the keeper does not jump under the finger. It
 * counts normal and fireball saves and adds them to persisted totals on Smierc. It also picks the
 * shirt sprite from a temporary override or the saved choice, and stores the vibration toggle in
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pilkarzyk : MonoBehaviour
{
	private const string wibra = "wibra";
	public Transform lewakrawedzSwiata;
	public Transform prawaKrawedzSwiata;
	public Flash f;
	public ScreenShake sh;
	public GlownyZarzadca gz;
	public SpriteRenderer srLudzik;
	public PanelSkiny panelS;
	private int obroniono;
	private int obronionoFireBall;
	private bool gramy;
	private bool klik;
	private float roznicaWx;
	private Sprite spriteTmp;

	private bool wibraOn = true;
	private bool blokujRoznice;
	public GameObject buttonWibraOn;
	public GameObject buttonWibraOff;


	private void Start()
    {
		// The stored value is inverted: 0 means on, so a missing key, which reads as 0, leaves
		// vibration on.
		if (PlayerPrefs.GetInt(wibra) == 0)
        {
			WlaczWibre(true);
        }
		else
        {
			WlaczWibre(false);
        }
    }

	public void UstawSpriteTmp(Sprite s)
	{
		spriteTmp = s;
	}

	public void UstawNaZero()
	{
		obroniono = 0;
		obronionoFireBall = 0;
		transform.position = new Vector3(0f, transform.position.y, transform.position.z);
		UstawSpriteTmp(null);
	}

	public void ZmienTshirt()
	{
		// A sprite set through UstawSpriteTmp takes priority. Otherwise the saved shirt index
		// picks a skin from the panel, and an index past the list or a null sprite leaves the
		// current sprite.
		if (spriteTmp == null)
		{
			int nrTshirta = PlayerPrefs.GetInt("zatwierdzonyTshirta");
			if (panelS.sb.Length > nrTshirta)
			{
				Sprite sprite = panelS.sb[nrTshirta].ps.PobierzSprite();
				if (sprite != null)
				{
					srLudzik.sprite = sprite;
				}
			}
		}
		else
		{
			srLudzik.sprite = spriteTmp;
		}
	}

	public void Obroniono()
	{
		obroniono++;
	}

	public void ObronionoFireBall()
	{
		obronionoFireBall++;
	}

	public void GraWtoku()
    {
		gramy = true;
    }

	public void Smierc()
	{
		PlayerPrefs.SetInt("obronXstrzalow ", PlayerPrefs.GetInt("obronXstrzalow ") + obroniono);
		PlayerPrefs.SetInt("obronXfirebali", PlayerPrefs.GetInt("obronXfirebali") + obronionoFireBall);
		gramy = false;
	}

	private void Update()
	{
		if (gramy)
		{
			if (Input.touchCount > 0)
			{
				Touch touch = Input.GetTouch(0);
				Vector3 pozDotyku = Camera.main.ScreenToWorldPoint(touch.position);
				// The offset is captured once, on the first frame of a touch, and cleared when no
				// finger is down, so each new touch starts a new drag.
				if (!blokujRoznice)
				{
					blokujRoznice = true;
					roznicaWx = pozDotyku.x - transform.position.x;
				}
				// Example: with the keeper at x=1, a touch at x=3 gives an offset of 2; moving the
				// finger to 4 puts the keeper at 2, then clamps it to the edges.
				float x = Mathf.Clamp(pozDotyku.x - roznicaWx, lewakrawedzSwiata.position.x, prawaKrawedzSwiata.position.x);
				transform.position = new Vector3(x, transform.position.y, 0f);
			}
			else
			{
				blokujRoznice = false;
				// Mouse input is used only when there are no touches, and klik keeps the drag
				// going between button down and button up.
				if (Input.GetMouseButtonDown(0))
				{
					Vector3 pozMyszy = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					roznicaWx = pozMyszy.x - transform.position.x;
					klik = true;
				}
				if (Input.GetMouseButtonUp(0))
				{
					klik = false;
				}
				if (klik)
				{
					Vector3 pozMyszy = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					float x = Mathf.Clamp(pozMyszy.x - roznicaWx, lewakrawedzSwiata.position.x, prawaKrawedzSwiata.position.x);
					transform.position = new Vector3(x, transform.position.y, 0f);
				}
			}
		}
	}

	public void WlaczWibre(bool wlacz)
    {
		wibraOn = wlacz;
		buttonWibraOn.SetActive(wibraOn);
		buttonWibraOff.SetActive(!wibraOn);
		if (wibraOn)
        {
			PlayerPrefs.SetInt(wibra, 0);
        }
		else
        {
			PlayerPrefs.SetInt(wibra, 1);
		}
    }

	public bool GetWibra()
    {
		return wibraOn;
    }
}
