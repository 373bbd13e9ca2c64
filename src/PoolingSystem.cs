using System.Collections.Generic;
using UnityEngine;

public class PoolingSystem<T> where T : Component {
	
	T prefab;
	Stack<T> free = new Stack<T>();
	
	public PoolingSystem (T prefab) {
		this.prefab = prefab;
	}
	
	// A free element, or a new copy of the prefab: active, for the caller to place.
	public T GetElement () {
		T element = free.Count > 0 ? free.Pop() : (T)Object.Instantiate(prefab);
		element.gameObject.SetActive(true);
		return element;
	}
	
	public void ReleaseElement (T element, bool deactivate) {
		if(deactivate)
			element.gameObject.SetActive(false);
		free.Push(element);
	}
}
