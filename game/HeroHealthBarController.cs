/*
 * Sizes a bar widget and sets a label from the Hero object's current_hp and max_hp. It redraws
 * whenever the HeroHpUpdate or herostatsupdated event fires. The full-health width is read once at
 * Start, and the right anchor is cleared so that setting width directly takes effect.
 */
using UnityEngine;

public class HeroHealthBarController : MonoBehaviour {
    public GameObject bar;

    private GameObject _value;

    private GameObject _hero;

    private float _initialSize;
	// Use this for initialization
	void Start () {
        _hero = GameObject.Find("Hero");
        _value = transform.Find("HPAmount").gameObject;
        _initialSize = bar.GetComponent<UIWidget>().width;
        bar.GetComponent<UIWidget>().rightAnchor.target = null;

        EventsManager.Register("HeroHpUpdate", () => UpdateHealthBar());
        EventsManager.Register("herostatsupdated", () => UpdateHealthBar());

        UpdateHealthBar();
	}
    	
	// Update is called once per frame
	void Update () {

	}

    /// <summary>
    /// Both values are truncated to int before the ratio. Example: 64.7/129.9 becomes 64/129 ≈
    /// 0.496, so a 200-wide bar is drawn 99 wide.
    /// </summary>
    private void UpdateHealthBar(){
        
        int current = (int)_hero.GetComponent<HeroAdvancedStats>().GetAdvancedStats("current_hp");

        int max = (int)_hero.GetComponent<HeroAdvancedStats>().GetAdvancedStats("max_hp");

        float t = (float)current / max;
        _value.GetComponent<UILabel>().text = current.ToString();
        bar.GetComponent<UIWidget>().width = (int)(_initialSize * t);
    }
}
