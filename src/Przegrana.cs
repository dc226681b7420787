/*
 * Tells the game manager the round is lost when anything enters this trigger.
 */
using UnityEngine;

public class Przegrana : MonoBehaviour
{
	public GlownyZarzadca gz;

	private void OnTriggerEnter2D(Collider2D collision)
	{
		gz.Przegrana();
	}
}
