/*
 * Holds four inspector-assigned textures and a private scene object field; Start, Update and Main
 * have empty bodies, so it draws and updates nothing.
 */
using UnityEngine;

[System.Serializable]
public class StartLevelShow : MonoBehaviour {
	public Texture2D startLevelTexture;
	public Texture2D startButton;
	public Texture2D buyButton;
	public Texture2D butClickedButton;
	private GameObject mLevelSelectionScene;
	
	public virtual void Start () {
	}
	
	public virtual void Update () {
	}
	
	public virtual void Main () {
	}
}
