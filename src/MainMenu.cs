/*
 * Drives the pre-level team screen. It fills a grid of 16 character slots, lets the player put
 * characters into four colored team slots, and shows the goals of the chosen level. Character data
 * comes from ChydikireedSerialization, loaded in Awake and read in Start. Team choices persist as
 * indexes in the PlayerPrefs keys MemberRed, MemberBlue, MemberGreen and MemberYellow, where -5
 * marks an empty slot. A color button toggles which picker panel is open, and SetChydik writes
 * into the slot of the open panel. Level goals are read after the level name is stored under
 * LevelToLoad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;


public class MainMenu : MonoBehaviour {

	 public GameObject SelectChydikMenu;
	//для персонажей
	public Sprite EmptyChydik;

	/// <summary>
	/// Slot c shows loaded character c and icon ChydikiIcon[c], so the loaded list must hold at
	/// least as many entries as this array.
	/// </summary>
	public MenuButtonChydik[] characters = new MenuButtonChydik[16];
	//колекция для отображения активного чудика
	public MenuButtonChydik SelectedRed;
	public MenuButtonChydik SelectedBlue;
	public MenuButtonChydik SelectedGreen;
	public MenuButtonChydik SelectedYellow;

	//bool для отображения доступных чудиков
	bool ShowAllRed = false;
	bool ShowAllBlue = false;
	bool ShowAllGreen = false;
	bool ShowAllYellow = false;

	public GameObject AllRedGo;
	public GameObject AllBlueGo;
	public GameObject AllGreenGO;
	public GameObject AllYellowGo;

	//иконка заблокированного чудика
	[SerializeField]
	Sprite ClosedChydik;

	[SerializeField]
	Sprite[] ChydikiIcon = new Sprite[16];

	//ссылка на чудика, временная переменная, для присваивания заранее того что мы будем производить
	MenuButtonChydik link;
	//лист для храниния персонажей
	List<ChydikiSerialized> loadedCharacters = new List<ChydikiSerialized>();

	//переменные для загрузки
	public Text turns;
	public Text NcolRed;
	public Text NcolBlue;
	public Text NcolGreen;
	public Text NcolYellow;
	public Text NEnemyCountKill;
	public GameObject EnemyKill;
	public GameObject CollRed;
	public GameObject CollBlue;
	public GameObject CollGreen;
	public GameObject CollYellow;
	
	//функции для заполнении иконки активного чудика, если это пусто,в плеепрфеп сетим значение -5

	public void SetRedNull(){
		// -5 marks an empty slot. Every check in this class treats any value not above -1 as
		// empty. setSelectedIconAftereStart then redraws all four team slots.
		PlayerPrefs.SetInt ("MemberRed", -5);
		setSelectedIconAftereStart ();
	}

	public void SetBlueNull(){
		PlayerPrefs.SetInt ("MemberBlue", -5);
		setSelectedIconAftereStart ();
	}

	public void SetGreenNull(){
		PlayerPrefs.SetInt ("MemberGreen", -5);
		setSelectedIconAftereStart ();
	}

	public void SetYellowNull(){
		PlayerPrefs.SetInt ("MemberYellow", -5);
		setSelectedIconAftereStart ();
	}

	/// <summary>
	/// Unity runs Awake before Start, so the character data loaded here is ready when Start reads
	/// ChydikiSet.
	/// </summary>
	void Awake () 
	{
		ChydikireedSerialization.LoadFile ("ChydikiData");
	}

	void Start() {
		SetChydikAfterStart ();
	}

	private void SetChydikAfterStart(){
		// Reads the shared list directly, so changes made to it elsewhere show up on the next
		// redraw.
		loadedCharacters = ChydikireedSerialization.ChydikiSet.ChydikiSet;
		for (int c = 0; c < characters.Length; c++) {
			// Locked characters get blank texts and the ClosedChydik sprite; open ones show name,
			// bomb value, "Dmg: " plus damage, and their icon.
			if (loadedCharacters [c]._opn) {
				characters [c]._nameChydik.text = loadedCharacters [c]._name;
				characters [c]._bombChydik.text = loadedCharacters [c]._bomb.ToString ();
				characters [c]._damageChydik.text = "Dmg: " + loadedCharacters [c]._dmg;
				characters [c]._imgChydik.sprite = ChydikiIcon [c];
			} else {
				characters [c]._nameChydik.text = string.Empty;
				characters [c]._bombChydik.text = string.Empty;
				characters [c]._damageChydik.text = string.Empty;
				characters [c]._imgChydik.sprite = ClosedChydik;
			}

		}

		//Дополнительно, что бы исключить лишние ошибки устанавливаем значение, если такого персонажа нет
		setSelectedIconAftereStart ();
	}

	private void setSelectedIconAftereStart(){

		// PlayerPrefs.GetInt returns 0 for a missing key. On a first run each slot therefore
		// points at character 0. It keeps that only if character 0 is open; otherwise it is reset
		// to -5.
		if (PlayerPrefs.GetInt ("MemberRed") > -1) {
			if (!ChydikireedSerialization.ChydikiSet.ChydikiSet [PlayerPrefs.GetInt ("MemberRed")]._opn) {
				PlayerPrefs.SetInt ("MemberRed", -5);
			}
		}
		if (PlayerPrefs.GetInt ("MemberBlue") > -1) {
			if (!ChydikireedSerialization.ChydikiSet.ChydikiSet [PlayerPrefs.GetInt ("MemberBlue")]._opn) {
				PlayerPrefs.SetInt ("MemberBlue", -5);
			}
		}
		if (PlayerPrefs.GetInt ("MemberGreen") > -1) {
			if (!ChydikireedSerialization.ChydikiSet.ChydikiSet [PlayerPrefs.GetInt ("MemberGreen")]._opn) {
				PlayerPrefs.SetInt ("MemberGreen", -5);
			}
		}
		if (PlayerPrefs.GetInt ("MemberYellow") > -1) {
			if (!ChydikireedSerialization.ChydikiSet.ChydikiSet [PlayerPrefs.GetInt ("MemberYellow")]._opn) {
				PlayerPrefs.SetInt ("MemberYellow", -5);
			}
		}


		// With the stored indexes validated above, each slot either shows its character or is
		// blanked with EmptyChydik.
		ChydikiSerialized link;

		if (PlayerPrefs.GetInt ("MemberRed") > -1) {
			link = ChydikireedSerialization.ChydikiSet.ChydikiSet [PlayerPrefs.GetInt ("MemberRed")];
			SelectedRed._nameChydik.text = link._name;
			SelectedRed._bombChydik.text = link._bomb.ToString ();
			SelectedRed._damageChydik.text = "Dmg: " + link._dmg;
			SelectedRed._imgChydik.sprite = ChydikiIcon [PlayerPrefs.GetInt ("MemberRed")];

		} else {
			SelectedRed._nameChydik.text = string.Empty;
			SelectedRed._bombChydik.text = string.Empty;
			SelectedRed._damageChydik.text = string.Empty;
			SelectedRed._imgChydik.sprite = EmptyChydik;
		}

		if (PlayerPrefs.GetInt ("MemberBlue") > -1) {
			link = ChydikireedSerialization.ChydikiSet.ChydikiSet [PlayerPrefs.GetInt ("MemberBlue")];
			SelectedBlue._nameChydik.text = link._name;
			SelectedBlue._bombChydik.text = link._bomb.ToString ();
			SelectedBlue._damageChydik.text = "Dmg: " + link._dmg;
			SelectedBlue._imgChydik.sprite = ChydikiIcon [PlayerPrefs.GetInt ("MemberBlue")];
		} else {
			SelectedBlue._nameChydik.text = string.Empty;
			SelectedBlue._bombChydik.text = string.Empty;
			SelectedBlue._damageChydik.text = string.Empty;
			SelectedBlue._imgChydik.sprite = EmptyChydik;
		}

		if (PlayerPrefs.GetInt ("MemberGreen") > -1) {
			link = ChydikireedSerialization.ChydikiSet.ChydikiSet [PlayerPrefs.GetInt ("MemberGreen")];
			SelectedGreen._nameChydik.text = link._name;
			SelectedGreen._bombChydik.text = link._bomb.ToString ();
			SelectedGreen._damageChydik.text = "Dmg: " + link._dmg;
			SelectedGreen._imgChydik.sprite = ChydikiIcon [PlayerPrefs.GetInt ("MemberGreen")];
		} else {
			SelectedGreen._nameChydik.text = string.Empty;
			SelectedGreen._bombChydik.text = string.Empty;
			SelectedGreen._damageChydik.text = string.Empty;
			SelectedGreen._imgChydik.sprite = EmptyChydik;
		}

		if (PlayerPrefs.GetInt ("MemberYellow") > -1) {
			link = ChydikireedSerialization.ChydikiSet.ChydikiSet [PlayerPrefs.GetInt ("MemberYellow")];
			SelectedYellow._nameChydik.text = link._name;
			SelectedYellow._bombChydik.text = link._bomb.ToString ();
			SelectedYellow._damageChydik.text = "Dmg: " + link._dmg;
			SelectedYellow._imgChydik.sprite = ChydikiIcon [PlayerPrefs.GetInt ("MemberYellow")];
		} else {
			SelectedYellow._nameChydik.text = string.Empty;
			SelectedYellow._bombChydik.text = string.Empty;
			SelectedYellow._damageChydik.text = string.Empty;
			SelectedYellow._imgChydik.sprite = EmptyChydik;
		}

	}

	/// <summary>
	/// Index above -1 puts an open character into the slot of the open panel. Index below -1, e.g.
	/// -5, empties that slot. Index -1 or a locked character changes nothing.
	/// </summary>
	public void SetChydik(int Index){
		if (Index > -1 && ChydikireedSerialization.ChydikiSet.ChydikiSet [Index]._opn) {
			ChydikiSerialized link = ChydikireedSerialization.ChydikiSet.ChydikiSet [Index];

			if (ShowAllRed) {
				this.link = SelectedRed;
				PlayerPrefs.SetInt ("MemberRed", Index);
			} else if (ShowAllBlue) {
				this.link = SelectedBlue;
				PlayerPrefs.SetInt ("MemberBlue", Index);
			} else if (ShowAllGreen) {
				this.link = SelectedGreen;
				PlayerPrefs.SetInt ("MemberGreen", Index);
			} else if (ShowAllYellow) {
				this.link = SelectedYellow;
				PlayerPrefs.SetInt ("MemberYellow", Index);
			}
			// The slot written is whichever Selected* panel was picked above from the ShowAll flag
			// that is currently set.
			this.link._nameChydik.text = link._name;
			this.link._bombChydik.text = link._bomb.ToString ();
			this.link._damageChydik.text = "Dmg: " + link._dmg;
			this.link._imgChydik.sprite = ChydikiIcon [Index];

		} else if (Index < -1) {
			// The negative Index itself is stored, so later checks with "> -1" read the slot as
			// empty.
			if (ShowAllRed) {
				this.link = SelectedRed;
				PlayerPrefs.SetInt ("MemberRed", Index);

			} else if (ShowAllBlue) {
				this.link = SelectedBlue;
				PlayerPrefs.SetInt ("MemberBlue", Index);

			} else if (ShowAllGreen) {
				this.link = SelectedGreen;
				PlayerPrefs.SetInt ("MemberGreen", Index);

			} else if (ShowAllYellow) {
				this.link = SelectedYellow;
				PlayerPrefs.SetInt ("MemberYellow", Index);

			}
			this.link._nameChydik.text = string.Empty;
			this.link._bombChydik.text = string.Empty;
			this.link._damageChydik.text = string.Empty;
			this.link._imgChydik.sprite = EmptyChydik;
		}
	}

	/// <summary>
	/// At most one of the four flags stays true. Pressing a color toggles its panel and closes the
	/// others; pressing the same color twice closes it again.
	/// </summary>
	private void ShowCharacterForSelect(ColorBtn _color){
		if (_color == ColorBtn.red) {
			ShowAllRed = !ShowAllRed;
			ShowAllBlue = false;
			ShowAllGreen = false;
			ShowAllYellow = false;
		} else if (_color == ColorBtn.blue) {
			ShowAllBlue = !ShowAllBlue;
			ShowAllRed = false;
			ShowAllGreen = false;
			ShowAllYellow = false;
		} else if (_color == ColorBtn.green) {
			ShowAllGreen = !ShowAllGreen;
			ShowAllRed = false;
			ShowAllBlue = false;
			ShowAllYellow = false;
		}   else if (_color == ColorBtn.yellow) {
			ShowAllYellow = !ShowAllYellow;
			ShowAllRed = false;
			ShowAllBlue = false;
			ShowAllGreen = false;
		}



		//Устанавливаем доступных персонажей
		AllRedGo.SetActive(ShowAllRed);
		AllBlueGo.SetActive(ShowAllBlue);
		AllGreenGO.SetActive(ShowAllGreen);
		AllYellowGo.SetActive(ShowAllYellow);
	}



	/// <summary>
	/// The chosen level is passed on only through the LevelToLoad key. The scene loaded here is
	/// always the one named "t1".
	/// </summary>
	public void LoadLevel(){
		SceneManager.LoadScene ("t1");
	}

	public void ExitForGame() {
		Application.Quit();
	}

	public void ShowRedCharacter(){
		ShowCharacterForSelect (ColorBtn.red);
	}

	public void ShowBlueCharacter(){
		ShowCharacterForSelect (ColorBtn.blue);
	}

	public void ShowGreenCharacter(){
		ShowCharacterForSelect (ColorBtn.green);
	}

	public void ShowYellowCharacter(){
		ShowCharacterForSelect (ColorBtn.yellow);
	}

	public void HidePreStartMenu(){
		SelectChydikMenu.SetActive (false);
	}

	public void ShowPreStartMenuAndSetLevel(string nameLevel){
		SelectChydikMenu.SetActive (true);
		// Must be stored before ReedTask, which reads the level name back from this key.
		PlayerPrefs.SetString ("LevelToLoad", nameLevel);
		ReedTask ();
	}

	/// <summary>
	/// All goal widgets are switched off first, so a goal shown for a previous level does not stay
	/// visible when a level without it is opened in the same menu.
	/// </summary>
	private void ReedTask(){
		EnemyKill.SetActive (false);
		CollRed.SetActive (false);
		CollGreen.SetActive (false);
		CollBlue.SetActive (false);
		CollYellow.SetActive (false);
		// Loads the task file named after the level, replacing TaskrReedSerialization.TaskSet for
		// every reader.
		TaskrReedSerialization.LoadFile (PlayerPrefs.GetString ("LevelToLoad"));
		// Only the first task entry drives the goal display.
		TaskSerialized link = TaskrReedSerialization.TaskSet.TaskSet [0];

		// A goal is shown only when its count is above zero. Example: _KilE 0 and _ColR 10 leave
		// EnemyKill hidden and show CollRed with "10".
		if (link._KilE > 0) {
			EnemyKill.SetActive (true);
			NEnemyCountKill.text = string.Empty + link._KilE;
		}
			

		if (link._ColR > 0){ 
			CollRed.SetActive (true);
			NcolRed.text = string.Empty + link._ColR;
		}

			

		if (link._ColG > 0){ 
			CollGreen.SetActive (true);
			NcolGreen.text = string.Empty + link._ColG;
		}

			

		if (link._ColB > 0){
			CollBlue.SetActive (true);
			NcolBlue.text = string.Empty + link._ColB;
		}

			

		if (link._ColY > 0){
			CollYellow.SetActive (true);
			NcolYellow.text = string.Empty + link._ColY;
		}

		// The step count is always written, even when it is 0, unlike the goals above.
		turns.text = string.Empty + link._Step;

	}

}
