/*
 * Drives the player HUD from the PlayerManager on the same object. It finds the life slider, the
 * lives and collectable labels, and the two character icons. Until a slider is found it keeps
 * searching every frame. After that, each frame it copies health, lives and pickup points to the
 * HUD and shows the icon for the active character.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class PlayerUI : MonoBehaviour {

    [SerializeField]
    private Slider lifeBar;

    private PlayerManager infoPlayer;
    private GameObject lives, coletable;
    [SerializeField]
    private GameObject Icn_Ada,Icn_B316;

    // Use this for initialization
    void Start () {
        Icn_Ada = GameObject.FindGameObjectWithTag("Icn_Ada");
        Icn_B316 = GameObject.FindGameObjectWithTag("Icn_B316");
        infoPlayer = gameObject.GetComponent<PlayerManager>();
        // Takes whichever active Slider Unity returns first, not one matched by tag.
        lifeBar = FindObjectOfType<Slider>();
        lives = GameObject.FindGameObjectWithTag("Lives");
        coletable = GameObject.FindGameObjectWithTag("Coletables");
        
        // Sets the bar's range to 0..maxHealth and starts it full; with maxHealth 100 the bar
        // reads 100.
        if(lifeBar != null) {
            lifeBar.minValue = 0;
            lifeBar.maxValue = infoPlayer.maxHealth;
            lifeBar.value = infoPlayer.maxHealth;
        }

    }

    // Update is called once per frame
    void Update () {

        // Retrying each frame lets the HUD bind even if it appears after this object starts.
        if(lifeBar == null) {
            ReferenceObjects();
            if(lifeBar != null) {
                lifeBar.minValue = 0;
                lifeBar.maxValue = infoPlayer.maxHealth;
                lifeBar.value = infoPlayer.maxHealth;
            }
        }
        else if(lifeBar != null) {
            // Slider clamps value to its range, so health 120 with max 100 shows 100 and -5 shows
            // 0.
            LifeControll();
            lifeBar.value = infoPlayer.health;
            // Prefixes the count with "x"; three lives read "x3".
            lives.GetComponent<TextMeshProUGUI>().text = "x" + infoPlayer.lives;
            coletable.GetComponent<TextMeshProUGUI>().text = "x" + infoPlayer.pickUpPoints;
            // Values other than 0 and 1 leave the icons as they were last set.
            if(infoPlayer.charActive == 0)
            {
                Icn_Ada.gameObject.SetActive(true);
                Icn_B316.gameObject.SetActive(false);
            }
            else if(infoPlayer.charActive == 1)
            {
                Icn_Ada.gameObject.SetActive(false);
                Icn_B316.gameObject.SetActive(true);
            }
        }
    }

    private void LifeControll() {
        if(lifeBar.value >= infoPlayer.maxHealth) {
            lifeBar.value = infoPlayer.maxHealth;
        }

        if(lifeBar.value <= lifeBar.minValue) {
            lifeBar.value = lifeBar.minValue;
        }			
    }

    /// <summary>
    /// Repeats Start's lookups, including infoPlayer, so every reference is refreshed together.
    /// </summary>
    private void ReferenceObjects() {
        Icn_Ada = GameObject.FindGameObjectWithTag("Icn_Ada");
        Icn_B316 = GameObject.FindGameObjectWithTag("Icn_B316");
        infoPlayer = gameObject.GetComponent<PlayerManager>();
        lifeBar = FindObjectOfType<Slider>();
        lives = GameObject.FindGameObjectWithTag("Lives");
        coletable = GameObject.FindGameObjectWithTag("Coletables");
    }
}
