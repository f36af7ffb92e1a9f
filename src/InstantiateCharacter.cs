/*
 * Spawns the Resources prefab named CharacterName at this object's position and rotation, then
 * parents it here.
 */
using UnityEngine;

public class InstantiateCharacter : MonoBehaviour {

	public string CharacterName;

	void Start () {
	
	}
	

	void Update () {
	
	}

	public void LoadCharacter(){
		GameObject go=(GameObject)Instantiate(Resources.Load(CharacterName),transform.position,transform.rotation);
		go.transform.parent=transform;
		}
}
