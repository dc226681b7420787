/*
 * An empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public class Komunikaty : MonoBehaviour
    {

    }


}
