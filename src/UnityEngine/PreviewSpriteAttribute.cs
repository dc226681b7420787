/*
 * Declares an empty property attribute in the UnityEngine namespace for marking fields.
 */
using UnityEngine;

namespace UnityEngine
{
	public class PreviewSpriteAttribute : PropertyAttribute
	{
	}
}
