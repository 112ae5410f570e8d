/*
 * Holds the image and three Text fields a menu button displays.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuButtonChydik : MonoBehaviour 
{
	public Image _imgChydik;
	public Text _nameChydik, _bombChydik, _damageChydik;
}
