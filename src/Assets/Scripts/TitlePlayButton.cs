/*
 * Empty component with no behaviour of its own.
 */
using Assets.Scripts.Effects;
using Assets.Scripts.UI;
using UnityEngine;

namespace Assets.Scripts
{
    public class TitlePlayButton : MonoBehaviour
    {
    }
}
