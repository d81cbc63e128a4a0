/*
 * Keeps a BoxCollider sized to its label: setting labelText updates the UILabel text, then copies
 * the label's local width and height into the collider with zero depth, using components cached in
 * Start.
 */
using UnityEngine;

public class UILablelCollider : MonoBehaviour {

    private UILabel uilabel;
    private BoxCollider boxCollider;

	void Start () {
        uilabel = this.gameObject.GetComponent<UILabel>();
        boxCollider = this.gameObject.GetComponent<BoxCollider>();
	}
	
	void Update () {
	
	}

    public string labelText {
        set {
            uilabel.text = value;
            Vector3 size = new Vector3(uilabel.localSize.x, uilabel.localSize.y, 0);
            boxCollider.size = size;
            
        }
    }
	
}
