// A stand-in for Unity's UI Slider and scene manager, and for TextMeshPro.
using System;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        private float current;
        public float value {
            get { return current; }
            // Fixed 0..1 clamp; Unity's Slider clamps to its settable minValue and maxValue.
            set { current = Math.Clamp(value, 0, 1); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(int buildIndex);

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new(Player.scene);
        public static void LoadScene(int sceneBuildIndex){
            Player.next = sceneBuildIndex;
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text;
    }
}
