/*
 * Shows its glow image over ActiveItem and hides it when no item is set.
 */
using UnityEngine;

public class Glow : MonoBehaviour {

    Transform glowRectTransform;
    UnityEngine.UI.Image imgGlow;
    public Transform ActiveItem;

    // Use this for initialization
    void Start () {
        imgGlow = this.transform.GetComponent<UnityEngine.UI.Image>();
    }
	
	/// <summary>
	/// Runs after Update, so the glow follows the item's position for this frame.
	/// </summary>
	void LateUpdate () {
	    if(ActiveItem != null)
        {
            imgGlow.enabled = true;
            this.transform.position = ActiveItem.transform.position;
        } else
        {
            imgGlow.enabled = false;
        }
	}
}
