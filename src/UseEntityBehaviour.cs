/*
 * A click uses targetEntity only while the inventory's selected cell holds that entity.
 * OnEntityUsed then lets the subclass react.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class UseEntityBehaviour : MonoBehaviour, IPointerClickHandler {

	public Entity targetEntity;

	public virtual void Start(){
	}

	public void OnPointerClick(PointerEventData eventData){
		Cell selected = GameManager.Instance.GetInventoryController ().FindSelectedCell ();
		if (selected != null && selected.GetEntity ().Equals (targetEntity)) {
			UseEntity();
		} 
	}

	public void UseEntity(){
		targetEntity.Use ();
		OnEntityUsed ();
	}

	public abstract void OnEntityUsed();
	
}
