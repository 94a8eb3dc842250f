// Stand-in for the DuloGames UI package (UILoadScene, UIHighlightTransition, UIProgressBar), written from the calls in src/.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace DuloGames.UI
{
    public class UILoadScene : MonoBehaviour
    {
        public string m_Scene = "";
        public void LoadScene() => SceneManager.LoadScene(m_Scene);
    }

    public class UIHighlightTransition : MonoBehaviour
    {
        [NonSerialized] bool selected;
        /// <summary>Host: true after Select, false after Deselect.</summary>
        public bool IsSelected => selected;
        public void Select() => selected = true;
        public void Deselect() => selected = false;
    }

    public class UIProgressBar : MonoBehaviour
    {
        float fill = 1f;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp(value, 0f, 1f); }
    }
}
