/*
 * Drives one shot ball. Strzal places it and sets a force, which FixedUpdate applies for the first
 * second after Start. A detached shadow follows the ball, and its sprite spins at a random rate
 * until the first collision. Hitting a Pilkarzyk plays a sound, triggers its flash and screen
 * shake, spawns particles and awards the ball's points once; any other hit plays the post sound.
 * Every collision cuts the force, and after five seconds the ball's sprites fade at one alpha unit
 * per second.
 */
using UnityEngine;

public class Pilka : MonoBehaviour
{
	/// <summary>
	/// Points for saving this ball. Three or more count the save as a fireball save, and the value
	/// is set to -1 after the first award so later contacts score nothing.
	/// </summary>
	public int punktyZaObrone;
	private float sila;
	private Vector3 kierunek = Vector3.zero;
	private Rigidbody2D rb;
	public Transform cien;
	private float czas;
	private const float czasZyciaPilki = 5f;
	private float czasP;
	private const float czasPrzyspieszania = 1f;
	public GameObject particle;
	public bool wibracja;
	public SpriteRenderer srPilka;
	public SpriteRenderer srCien;
	private const float szybkoscGaszeniaAlfyPilki = 1f;
	[Header("rozblysk")]
	public Sprite sr;
	public float szybkoscRozjasniania;
	public float szybkoscGaszenia;
	public float maxAlfa;
	[Header("shake")]
	public float intensity;
	public int shakes;
	public float speed;
	public GameObject ogien;
	private SpriteRenderer[] sprity;
	private Dzwieki d;

	public Transform spriteDoObracania;
	private bool obracaj;
	private float mnoznik = 300;

	public void PodmienSpriteIogien(Sprite sp, GameObject o)
	{
		if (sp != null)
		{
			srPilka.sprite = sp;
		}
		if (o != null)
		{
			// The new fire copies the old one's parent and transform so it appears in the same
			// place. The shadow's sprite renderers are then read again so Update can fade them.
			GameObject nowyOgien = Object.Instantiate(o);
			nowyOgien.transform.parent = ogien.transform.parent;
			nowyOgien.transform.position = ogien.transform.position;
			nowyOgien.transform.rotation = ogien.transform.rotation;
			nowyOgien.transform.localScale = ogien.transform.localScale;
			Destroy(ogien);
			sprity = cien.GetComponentsInChildren<SpriteRenderer>();
		}
	}

	private void Awake()
	{
		// Unparenting keeps the shadow out of the ball's spin and movement; Update moves it back
		// onto the ball every frame.
		cien.transform.parent = null;
		cien.transform.position = transform.position;
	}

	private void Start()
	{
		// Both deadlines are absolute times: the force stops one second after Start and fading
		// begins after five.
		czasP = Time.time + czasPrzyspieszania;
		czas = Time.time + czasZyciaPilki;
		rb = GetComponent<Rigidbody2D>();

		Obracaj();
	}

	public void Dzwieki(Dzwieki dajDzwieki)
	{
		d = dajDzwieki;
	}

	private void Update()
	{
		cien.transform.position = transform.position;
		if (Time.time > czas)
		{
			srPilka.color = WygasA(srPilka);
			srCien.color = WygasA(srCien);
			if (sprity != null && sprity.Length > 0)
			{
				for (int i = 0; i < sprity.Length; i++)
				{
					sprity[i].color = WygasA(sprity[i]);
				}
				if (srPilka.color.a <= 0.05f)
				{
					Destroy(cien.gameObject);
					Destroy(gameObject);
				}
			}
		}

		if(obracaj)
        {
			spriteDoObracania.Rotate(transform.forward, Time.deltaTime * mnoznik);
        }
	}

	public void Obracaj()
    {
		obracaj = true;
		// This is the integer overload, so the spin is a whole number of degrees per second from
		// -250 to 249, and a negative value turns the other way.
		mnoznik = Random.Range(-250, 250);
    }

	public void NieObracaj()
    {
		obracaj = false;
    }

	private Color WygasA(SpriteRenderer sr)
	{
		if (sr != null)
		{
			Color color = sr.color;
			// At one alpha unit per second, a fully opaque sprite fades out in about one second.
			color.a = Mathf.Clamp01(color.a - Time.deltaTime * szybkoscGaszeniaAlfyPilki);
			return color;
		}
		return Color.black;
	}

	private void FixedUpdate()
	{
		if (Time.time < czasP)
		{
			// This runs only until czasP, and a collision zeroes the direction and force earlier
			// through WylaczSile.
			rb.AddForce(kierunek * sila);
		}
	}

	private void WylaczSile()
	{
		kierunek = Vector3.zero;
		sila = 0f;
	}

	private void OnCollisionEnter2D(Collision2D collision)
	{
		NieObracaj();
		Pilkarzyk pilkarzyk = collision.gameObject.GetComponent<Pilkarzyk>();
		if (pilkarzyk != null)
		{
			if (d != null)
			{
				d.DzwiekBramkarz();
			}
			pilkarzyk.f.RobFlash(szybkoscRozjasniania, szybkoscGaszenia, maxAlfa, sr);
			pilkarzyk.sh.Shake(intensity, shakes, speed);
			// Particles spawn at every contact point, but points go only to the first, because
			// punktyZaObrone becomes -1 right after the award.
			foreach (ContactPoint2D contact in collision.contacts)
			{
				Object.Instantiate(particle, contact.point, Quaternion.identity);
				if (punktyZaObrone > 0)
				{
					if (punktyZaObrone >= 3)
					{
						pilkarzyk.ObronionoFireBall();
					}
					else
					{
						pilkarzyk.Obroniono();
					}
					pilkarzyk.gz.DodajPunkt(punktyZaObrone, contact.point);
					punktyZaObrone = -1;
					if (pilkarzyk.GetWibra() && wibracja)
					{
						// Vibration needs both the player's setting and this ball's own flag.
						Handheld.Vibrate();
					}
				}
			}
		}
		else if (d != null)
		{
			d.DzwiekSlupek();
		}
		WylaczSile();
	}

	/// <summary>
	/// The force is applied only between Start and one second later, so the shot must be set within
	/// that window.
	/// </summary>
	public void Strzal(float sila, Vector3 kierunek, Vector3 pozStartowa)
	{
		this.sila = sila;
		this.kierunek = kierunek;
		transform.position = pozStartowa;
	}
}
