/*
 * An inventory slot holds at most one entity and uses its Toggle as the selection flag. Clicking
 * an unselected filled slot combines it with the selected slot's entity when that entity names
 * this one as its partner. Otherwise the click makes this slot the sole selection. Clicking a
 * selected slot deselects it.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;

public class Cell : MonoBehaviour, IPointerClickHandler {

	private GameManager gameManager;

	private Toggle toggle;

	private Entity entity;

	void Start(){
		// Needs a scene object named GameManager to exist at Start.
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        toggle = GetComponent<Toggle>();
	}

	public Entity GetEntity(){
		return entity;
	}

	public void SetEntity(Entity targetEntity){
		entity = targetEntity;
	}

	public bool isEmpty(){
		return entity == null;
	}

	public Toggle GetToggle(){
		return toggle;
	}

	public void Clean(){
		if (GetEntity () != null)
			Destroy (GetEntity ().gameObject);
		SetEntity (null);
		toggle.isOn = false;
	}

	public void OnPointerClick(PointerEventData eventData){
		if(!toggle.isOn){
			if(!isEmpty()){
				Cell selected = gameManager.GetInventoryController().FindSelectedCell ();
				if (selected != null && selected.GetEntity().GetCombineWith() != null) {
					if(selected.GetEntity().EqualsCombineWith(GetEntity())){
						// The result is fetched before cleaning, because Clean destroys both
						// entities' objects.
						Entity result = selected.GetEntity().GetCombineResult();
						selected.Clean();
						Clean ();
						result.Push(0f, false);
					} else{
						gameManager.GetInventoryController().Deselect();
						toggle.isOn = true;
						GetEntity().OnSelect();
					}
				} else{
					gameManager.GetInventoryController().Deselect();
					toggle.isOn = true;
					GetEntity().OnSelect();
				}
			}
		} else{
			toggle.isOn = false;

			if(!isEmpty()){
				GetEntity().OnDeselect();
			}
		}

        // Runs after every click, including clicks on an empty slot.
        HelpManager.Instance.SwitchToNextFrame();
    }

}
