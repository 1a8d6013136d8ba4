/*
 * An empty MonoBehaviour that adds no behavior.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class CustomShaderFinder : MonoBehaviour
    {
    }
}
