/*
 * Four static classes each keep one data set (board cells, chydiki, tasks, values) in a public
 * static field. Each loads that field by reading a Unity Resources text asset and deserializing
 * the XML document's second child node, and writes it back with XmlSerializer to a file under
 * Application.dataPath + "/Resources/", replacing any existing file. The Create methods fill the
 * field with default content and then call SaveFile, so they overwrite the stored file. Load uses
 * the caller's resource name, while save uses a fixed file-name field. XMLSaver<T> reads and
 * writes a fixed ChydikiData.xml path for any type.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System.Xml.Serialization;
using System.Xml;

public static class BoardreedSerialization
{
	/// <summary>
	/// Shared between the methods below: it is set by CreateNewXmlDoc or LoadFile and read by
	/// SaveFile, so SaveFile needs one of them to have run first.
	/// </summary>
	public static BoardSetSerialization _boardSet;
	static XmlDocument _doc;

	/// <summary>
	/// Resource name without extension, as Resources.Load expects it; LoadFile overwrites it with
	/// the name it is given.
	/// </summary>
	public static string _fileName = "BoardData";
	/// <summary>
	/// File name used only by SaveFile; it stays the same whatever name LoadFile was given.
	/// </summary>
	public static string _nameData = "BoardData.xml";

	/// <summary>
	/// Builds a 13 x 13 board of 169 cells with 1-based RowH/RowV and saves it. A cell is red and
	/// normal only when both its 0-based row i and column j are even; every other cell is black and
	/// Empty. For example, i=0,j=0 gives RowH=1,RowV=1 red; i=0,j=1 and any odd i give black. That
	/// makes 7 x 7 = 49 red cells and 120 black ones.
	/// </summary>
	public static void CreateNewXmlDoc()
	{
		// The size must equal 13 * 13, because index advances once per cell and reaches 169 at the
		// end.
		ButtonInf[] listBtns = new ButtonInf[169];
		int index = 0;

		for (int i = 0; i < 13; i++)
		{
			if (i % 2 == 0)
			{
				for (int j = 0; j < 13; j++)
				{
					if (j % 2 == 0)					
					{
						ButtonInf a = new ButtonInf();
						a.RowH = i + 1;
						a.RowV = j + 1;
						a.selectedColor = ColorBtn.red;
						a.selectedState = StateBtn.normal;

						listBtns[index] = a;
						index++;
					}
					else
					{
						ButtonInf a = new ButtonInf();
						a.RowH = i + 1;
						a.RowV = j + 1;
						a.selectedColor = ColorBtn.black;
						a.selectedState = StateBtn.Empty;

						listBtns[index] = a;
						index++;
					}
				}
			}
			else
			{
				for (int j = 0; j < 13; j++)
				{
					if (j % 2 == 0)
					{
						ButtonInf a = new ButtonInf();
						a.RowH = i + 1;
						a.RowV = j + 1;
						a.selectedColor = ColorBtn.black;
						a.selectedState = StateBtn.Empty;


						listBtns[index] = a;
						index++;
					}
					else
					{
						ButtonInf a = new ButtonInf();
						a.RowH = i + 1;
						a.RowV = j + 1;
						a.selectedColor = ColorBtn.black;
						a.selectedState = StateBtn.Empty;

						listBtns[index] = a;
						index++;
					}
				}
			}
		}

		// Replaces any board already held. ObstracleHP and selectedTypeBomb are not set here, so
		// every saved cell gets 0 and the enum's zero value.
		_boardSet = new BoardSetSerialization();

		foreach (var item in listBtns)
		{
			ButtonSerialized btn = new ButtonSerialized();

			btn.PosV = item.RowV;
			btn.PosH = item.RowH;
			btn.selectedState = item.selectedState;
			btn.colors = item.selectedColor;

			_boardSet.ButtonSet.Add(btn);
		}
		// Should print 169, one entry per cell.
		Debug.Log(_boardSet.ButtonSet.Count);
		SaveFile();
	}

	/// <summary>
	/// Reads the resource named _name without ".xml" and then rebuilds infoBtn. If the resource is
	/// missing, the cast yields null and reading t.text throws.
	/// </summary>
	public static void LoadFile(string _name)
	{
		_fileName = _name;
		_doc = new XmlDocument();
		TextAsset t = new TextAsset();
		t = (TextAsset)Resources.Load(_fileName, typeof(TextAsset));
		_doc.LoadXml(t.text);
		XmlSerializer serializer = new XmlSerializer(typeof(BoardSetSerialization));
		// Index 1 skips the first child (normally the XML declaration written by SaveFile), so the
		// root element must be the second node.
		XmlReader xmlReader = new XmlNodeReader(_doc.ChildNodes[1]);
		_boardSet = (BoardSetSerialization)serializer.Deserialize(xmlReader);
		
		// Must follow deserialization, because infoBtn is ignored by the serializer and exists
		// only once it is rebuilt from ButtonSet.
		_boardSet.GenerateBoardStruct();

	}
	
	public static void SaveFile()
	{
		XmlSerializer serializer = new XmlSerializer(typeof(BoardSetSerialization));
		// FileMode.Create truncates an existing file. Writing into Resources lets a later LoadFile
		// find it under "BoardData".
		FileStream stream = new FileStream(Application.dataPath + "/Resources/" + _nameData, FileMode.Create);
		serializer.Serialize(stream, _boardSet);
		stream.Close();
	}
}

/// <summary>
/// Same load and save pattern as the board class, for the character list, without any
/// post-processing after load.
/// </summary>
public static class ChydikireedSerialization
{
	public static ChydikiSetSerialization ChydikiSet;
	public static string _fileNameChydiki = "ChydikiData";
	public static string _nameDataChydiki = "ChydikiData.xml";
	static XmlDocument _docChydiki;

	public static void LoadFile(string _name)
	{
		_fileNameChydiki = _name;
		_docChydiki = new XmlDocument();
		TextAsset t = new TextAsset();
		t = (TextAsset)Resources.Load(_fileNameChydiki, typeof(TextAsset));
		_docChydiki.LoadXml(t.text);
		XmlSerializer serializer = new XmlSerializer(typeof(ChydikiSetSerialization));
		XmlReader xmlReader = new XmlNodeReader(_docChydiki.ChildNodes[1]);
		ChydikiSet = (ChydikiSetSerialization)serializer.Deserialize(xmlReader);

	}

	/// <summary>
	/// Does the same as LoadFile, but also returns the set. It still stores the set in ChydikiSet,
	/// so the caller and the static field share one instance.
	/// </summary>
	public static ChydikiSetSerialization GetAndLoadFile(string _name)
	{
		_fileNameChydiki = _name;
		_docChydiki = new XmlDocument();
		TextAsset t = new TextAsset();
		t = (TextAsset)Resources.Load(_fileNameChydiki, typeof(TextAsset));
		_docChydiki.LoadXml(t.text);
		XmlSerializer serializer = new XmlSerializer(typeof(ChydikiSetSerialization));
		XmlReader xmlReader = new XmlNodeReader(_docChydiki.ChildNodes[1]);		
		ChydikiSet = (ChydikiSetSerialization)serializer.Deserialize(xmlReader);

		return ChydikiSet;
	}

	public static void SaveFile()
	{
		XmlSerializer serializer = new XmlSerializer(typeof(ChydikiSetSerialization));
		FileStream stream = new FileStream(Application.dataPath + "/Resources/" + _nameDataChydiki, FileMode.Create);
		serializer.Serialize(stream, ChydikiSet);
		stream.Close();
	}

	/// <summary>
	/// Builds 16 entries: four colours (red, blue, green, yellow), each with RombBomb,
	/// HorizontalBomb, VerticalBomb and ColorCubeBomb in that order. Damage runs 100/120/120/130,
	/// range 1/2/2/2 and _needCollectedForBomb 20/10/10/8. _unicIndex equals colour position * 4 +
	/// bomb position, so the green VerticalBomb is 2 * 4 + 2 = 10. _opn and _dmgProg keep false and
	/// 0.
	/// </summary>
	public static void CreateNewChydikiDoc()
	{
		ChydikiSet = new ChydikiSetSerialization();

		ChydikiSerialized s = new ChydikiSerialized();
		s._name = "Pumpi";
		s._color = ColorBtn.red;
		s._bomb = TypeBomb.RombBomb;
		s._dmg = 100;
		s._rangeBomb = 1;
		s._lvl = 1;
		s._isActive = true;
		s._unicIndex = 0;
		s._needCollectedForBomb = 20;
		s._isSelected = false;
		ChydikiSet.ChydikiSet.Add(s);
		// A fresh object is needed for each entry; reusing s would add the same reference again
		// and change earlier entries.
		s = new ChydikiSerialized();
		s._name = "Dumpi";
		s._color = ColorBtn.red;
		s._bomb = TypeBomb.HorizontalBomb;
		s._dmg = 120;
		s._rangeBomb = 2;
		s._lvl = 1;
		s._isActive = true;
		s._unicIndex = 1;
		s._needCollectedForBomb = 10;
		s._isSelected = false;
		ChydikiSet.ChydikiSet.Add(s);
		s = new ChydikiSerialized();
		s._name = "Linsi";
		s._color = ColorBtn.red;
		s._bomb = TypeBomb.VerticalBomb;
		s._dmg = 120;
		s._rangeBomb = 2;
		s._lvl = 1;
		s._isActive = true;
		s._unicIndex = 2;
		s._needCollectedForBomb = 10;
		s._isSelected = false;
		ChydikiSet.ChydikiSet.Add(s);
		s = new ChydikiSerialized();
		s._name = "Poo";
		s._color = ColorBtn.red;
		s._bomb = TypeBomb.ColorCubeBomb;
		s._dmg = 130;
		s._rangeBomb = 2;
		s._lvl = 1;
		s._isActive = true;
		s._unicIndex = 3;
		s._needCollectedForBomb = 8;
		s._isSelected = false;
		ChydikiSet.ChydikiSet.Add(s);
		s = new ChydikiSerialized();
		s._name = "Troo";
		s._color = ColorBtn.blue;
		s._bomb = TypeBomb.RombBomb;
		s._dmg = 100;
		s._rangeBomb = 1;
		s._lvl = 1;
		s._isActive = true;
		s._unicIndex = 4;
		s._needCollectedForBomb = 20;
		s._isSelected = false;
		ChydikiSet.ChydikiSet.Add(s);
		s = new ChydikiSerialized();
		s._name = "Mompi";
		s._color = ColorBtn.blue;
		s._bomb = TypeBomb.HorizontalBomb;
		s._dmg = 120;
		s._rangeBomb = 2;
		s._lvl = 1;
		s._isActive = true;
		s._unicIndex = 5;
		s._needCollectedForBomb = 10;
		s._isSelected = false;
		ChydikiSet.ChydikiSet.Add(s);
		s = new ChydikiSerialized();
		s._name = "Bompi";
		s._color = ColorBtn.blue;
		s._bomb = TypeBomb.VerticalBomb;
		s._dmg = 120;
		s._rangeBomb = 2;
		s._lvl = 1;
		s._isActive = true;
		s._unicIndex = 6;
		s._needCollectedForBomb = 10;
		s._isSelected = false;
		ChydikiSet.ChydikiSet.Add(s);
		s = new ChydikiSerialized();
		s._name = "Gompi";
		s._color = ColorBtn.blue;
		s._bomb = TypeBomb.ColorCubeBomb;
		s._dmg = 130;
		s._rangeBomb = 2;
		s._lvl = 1;
		s._isActive = true;
		s._unicIndex = 7;
		s._needCollectedForBomb = 8;
		s._isSelected = false;
		ChydikiSet.ChydikiSet.Add(s);
		s = new ChydikiSerialized();
		s._name = "Shoo";
		s._color = ColorBtn.green;
		s._bomb = TypeBomb.RombBomb;
		s._dmg = 100;
		s._rangeBomb = 1;
		s._lvl = 1;
		s._isActive = true;
		s._unicIndex = 8;
		s._needCollectedForBomb = 20;
		s._isSelected = false;
		ChydikiSet.ChydikiSet.Add(s);
		s = new ChydikiSerialized();
		s._name = "Grompi";
		s._color = ColorBtn.green;
		s._bomb = TypeBomb.HorizontalBomb;
		s._dmg = 120;
		s._rangeBomb = 2;
		s._lvl = 1;
		s._isActive = true;
		s._unicIndex = 9;
		s._needCollectedForBomb = 10;
		s._isSelected = false;
		ChydikiSet.ChydikiSet.Add(s);
		s = new ChydikiSerialized();
		s._name = "Hari";
		s._color = ColorBtn.green;
		s._bomb = TypeBomb.VerticalBomb;
		s._dmg = 120;
		s._rangeBomb = 2;
		s._lvl = 1;
		s._isActive = true;
		s._unicIndex = 10;
		s._needCollectedForBomb = 10;
		s._isSelected = false;
		ChydikiSet.ChydikiSet.Add(s);
		s = new ChydikiSerialized();
		s._name = "Jaysi";
		s._color = ColorBtn.green;
		s._bomb = TypeBomb.ColorCubeBomb;
		s._dmg = 130;
		s._rangeBomb = 2;
		s._lvl = 1;
		s._isActive = true;
		s._unicIndex = 11;
		s._needCollectedForBomb = 8;
		s._isSelected = false;
		ChydikiSet.ChydikiSet.Add(s);
		s = new ChydikiSerialized();
		s._name = "Fliksi";
		s._color = ColorBtn.yellow;
		s._bomb = TypeBomb.RombBomb;
		s._dmg = 100;
		s._needCollectedForBomb = 20;
		s._rangeBomb = 1;
		s._lvl = 1;
		s._isActive = true;
		s._unicIndex = 12;
		s._isSelected = false;
		ChydikiSet.ChydikiSet.Add(s);
		s = new ChydikiSerialized();
		s._name = "Gazentvagen";
		s._color = ColorBtn.yellow;
		s._bomb = TypeBomb.HorizontalBomb;
		s._dmg = 120;
		s._rangeBomb = 2;
		s._lvl = 1;
		s._isActive = true;
		s._unicIndex = 13;
		s._needCollectedForBomb = 10;
		s._isSelected = false;
		ChydikiSet.ChydikiSet.Add(s);
		s = new ChydikiSerialized();
		s._name = "Bred";
		s._color = ColorBtn.yellow;
		s._bomb = TypeBomb.VerticalBomb;
		s._dmg = 120;
		s._rangeBomb = 2;
		s._lvl = 1;
		s._isActive = true;
		s._unicIndex = 14;
		s._needCollectedForBomb = 10;
		s._isSelected = false;
		ChydikiSet.ChydikiSet.Add(s);
		s = new ChydikiSerialized();
		s._name = "Sony";
		s._color = ColorBtn.yellow;
		s._bomb = TypeBomb.ColorCubeBomb;
		s._dmg = 130;
		s._rangeBomb = 2;
		s._lvl = 1;
		s._isActive = true;
		s._unicIndex = 15;
		s._needCollectedForBomb = 8;
		s._isSelected = false;
		ChydikiSet.ChydikiSet.Add(s);

		// Overwrites ChydikiData.xml with these defaults.
		SaveFile();
	}
}

/// <summary>
/// Serialized as a Buttons root holding a ButtonsSet element with one Buttons element per cell.
/// </summary>
[XmlRoot("Buttons")]
public class BoardSetSerialization
{
	/// <summary>
	/// Never written to XML; it is filled only by GenerateBoardStruct.
	/// </summary>
	[XmlIgnore]
	public MatrixPosBtnSerialized[] infoBtn;
	[XmlArray("ButtonsSet")]
	[XmlArrayItem("Buttons")]
	public List<ButtonSerialized> ButtonSet = new List<ButtonSerialized>();
	/// <summary>
	/// XmlSerializer needs this public parameterless constructor to create the object before it
	/// fills the list.
	/// </summary>
	public BoardSetSerialization()
	{
		ButtonSet = new List<ButtonSerialized>();
	}

	/// <summary>
	/// Copies every ButtonSerialized in list order into a MatrixPosBtnSerialized, so infoBtn[k]
	/// matches ButtonSet[k] and infoBtn is replaced on each call. The local has no initializer, and
	/// C# requires every struct field to be assigned before use. A new field in that struct must
	/// therefore be assigned here too.
	/// </summary>
	public void GenerateBoardStruct()
	{
		List<MatrixPosBtnSerialized> btnList = new List<MatrixPosBtnSerialized>();
		foreach (var item in ButtonSet)
		{
			MatrixPosBtnSerialized btn;

			btn.Vight = item.PosV;
			btn.Height = item.PosH;
			btn._color = item.colors;
			btn._state = item.selectedState;
			btn.HpObs = item.ObstracleHP;
			btn.selectedTypeBomb = item.selectedTypeBomb;

			btnList.Add(btn);
		}
		infoBtn = btnList.ToArray();
	}
}

/// <summary>
/// One board cell, stored entirely as XML attributes; enum values are written by their member
/// names.
/// </summary>
public class ButtonSerialized
{
	[XmlAttribute("PosV")]
	public int PosV;
	[XmlAttribute("PosH")]
	public int PosH;
	[XmlAttribute("Color")]
	public ColorBtn colors;
	[XmlAttribute("State")]
	public StateBtn selectedState;
	[XmlAttribute("ObstracleHels")]
	public int ObstracleHP;
	[XmlAttribute("BombType")]
	public TypeBomb selectedTypeBomb;
}

[XmlRoot("Chydiki")]
public class ChydikiSetSerialization
{
	[XmlArray("ChydikiSet")]
	[XmlArrayItem("Chydiki")]
	public List<ChydikiSerialized> ChydikiSet = new List<ChydikiSerialized>();
	public ChydikiSetSerialization()
	{
		ChydikiSet = new List<ChydikiSerialized>();
	}
}
/// <summary>
/// One character entry. _opn and _dmgProg are read and written but never set by
/// CreateNewChydikiDoc.
/// </summary>
public class ChydikiSerialized
{
	[XmlAttribute("Name")]
	public string _name;
	[XmlAttribute("Color")]
	public ColorBtn _color;
	[XmlAttribute("TypeSpawnBomb")]
	public TypeBomb _bomb;
	[XmlAttribute("Damage")]
	public int _dmg;
	[XmlAttribute("BombRange")]
	public int _rangeBomb;
	[XmlAttribute("LVL")]
	public int _lvl;
	[XmlAttribute("Active")]
	public bool _isActive;
	[XmlAttribute("Selected")]
	public bool _isSelected;
	[XmlAttribute("ID")]
	public int _unicIndex;
	[XmlAttribute("CollectedBl")]
	public int _needCollectedForBomb;
	[XmlAttribute("Opn")]
	public bool _opn;
	[XmlAttribute("Progr")]
	public int _dmgProg;
}
[XmlRoot("Task")]
public class TaskSetSerialization
{
	[XmlArray("TaskSet")]
	[XmlArrayItem("Task")]
	public List<TaskSerialized> TaskSet = new List<TaskSerialized>();
	public TaskSetSerialization()
	{
		TaskSet = new List<TaskSerialized>();
	}
}

/// <summary>
/// One task entry, stored as attributes. Array fields become space-separated lists inside a single
/// attribute, and null arrays or strings are left out.
/// </summary>
public class TaskSerialized
{
	[XmlAttribute("Step")]
	public int _Step;
	[XmlAttribute("ColR")]
	public int _ColR;
	[XmlAttribute("ColG")]
	public int _ColG;
	[XmlAttribute("ColB")]
	public int _ColB;
	[XmlAttribute("ColY")]
	public int _ColY;
	[XmlAttribute("ColC")]
	public int _ColC;
	[XmlAttribute("ColBB")]
	public int _ColBb;
	[XmlAttribute("KilE")]
	public int _KilE;
	[XmlAttribute("ToKill")]
	public int _toKillEnemy;


	[XmlAttribute("En")]
	public int[] _en;
	[XmlAttribute("EnProt")]
	public EnemyProtect[] _enProt;
	[XmlAttribute("Weak")]
	public EnemyWeakness[] _enWeak;
	[XmlAttribute("EnSPower")]
	public EnemySpPower[] _enSpPower;
	[XmlAttribute("EnSctepToAction")]
	public int[] _enStepToAction;
	[XmlAttribute("EnType")]
	public EnemyType[] _enTypeEn;
	[XmlAttribute("ChDrCol100")]
	public int[] _chDrop;
	[XmlAttribute("Cost")]
	public int _costEner;
	[XmlAttribute("LvlName")]
	public string _nameLvl;
	[XmlAttribute("TypeLocation")]
	public LocationType _typeLocation;
}

[XmlRoot("Value")]
public class ValueSetSerialization
{
	[XmlArray("ValueSet")]
	[XmlArrayItem("Value")]
	public List<ValueSerialized> ValueSet = new List<ValueSerialized>();
	public ValueSetSerialization()
	{
		ValueSet = new List<ValueSerialized>();
	}

}
public class ValueSerialized
{
	[XmlAttribute("Res1")]
	public int _res1;
	[XmlAttribute("Res2")]
	public int _res2;
	[XmlAttribute("ResG")]
	public int _resG;
	[XmlAttribute("ResC")]
	public int _resC;
	[XmlAttribute("Ener")]
	public int _ener;
}

/// <summary>
/// Task data with the same pattern, except that LoadFile adds a prefix to the resource name.
/// </summary>
public static class TaskrReedSerialization
{
	public static TaskSetSerialization TaskSet;
	static XmlDocument _docTask;
	public static string _fileNameTask = "TaskData";
	public static string _nameDataTask = "TaskData.xml";

	public static void LoadFile(string _name)
	{
		_fileNameTask = _name;
		_docTask = new XmlDocument();
		TextAsset t = new TextAsset();
		// The resource name is "T" plus the argument, so LoadFile("1") reads resource "T1".
		// SaveFile still writes TaskData.xml.
		t = (TextAsset)Resources.Load("T" + _fileNameTask, typeof(TextAsset));
		_docTask.LoadXml(t.text);
		XmlSerializer serializer = new XmlSerializer(typeof(TaskSetSerialization));
		XmlReader xmlReader = new XmlNodeReader(_docTask.ChildNodes[1]);
		TaskSet = (TaskSetSerialization)serializer.Deserialize(xmlReader);

	}
	public static void SaveFile()
	{
		XmlSerializer serializer = new XmlSerializer(typeof(TaskSetSerialization));
		FileStream stream = new FileStream(Application.dataPath + "/Resources/" + _nameDataTask, FileMode.Create);
		serializer.Serialize(stream, TaskSet);
		stream.Close();
	}
	/// <summary>
	/// Saves one task with _Step 10 and five-entry arrays. _enWeak and _enStepToAction stay null
	/// and are therefore absent from the file. _ColC, _ColBb, _toKillEnemy, _costEner and _nameLvl
	/// keep their defaults.
	/// </summary>
	public static void CreateNewTaskFile()
	{
		TaskSet = new TaskSetSerialization();
		TaskSerialized r = new TaskSerialized();
		r._Step = 10;
		r._ColR = 0;
		r._ColG = 0;
		r._ColB = 0;
		r._ColY = 0;
		r._KilE = 0;
		// Each array built below gets exactly five entries: zeros, NoneProt, pow1, Vrag1, and 20
		// for _chDrop.
		List<int> l = new List<int>();
		for (int i = 0; i < 5; i++)
		{
			l.Add(0);
		}
		r._en = l.ToArray();
		List<EnemyProtect> p = new List<EnemyProtect>();
		for (int i = 0; i < 5; i++)
		{
			p.Add(EnemyProtect.NoneProt);

		}
		r._enProt = p.ToArray();
		List<EnemySpPower> s= new List<EnemySpPower>();
		for (int i = 0; i < 5; i++)
		{
			s.Add(EnemySpPower.pow1);

		}
		r._enSpPower = s.ToArray();
		List<EnemyType> t = new List<EnemyType>();
		for (int i = 0; i < 5; i++)
		{
			t.Add(EnemyType.Vrag1);

		}
		r._enTypeEn = t.ToArray();
		List<int> g = new List<int>();
		for (int i = 0; i < 5; i++)
		{
			g.Add(20);
		}
		r._chDrop = g.ToArray();
		TaskSet.TaskSet.Add(r);
		SaveFile();

	}
}

/// <summary>
/// Value data, loaded from a fixed resource name rather than a parameter.
/// </summary>
public static class ValueReedSerialization
{
	public static ValueSetSerialization ValueSet;
	static XmlDocument _docValue;
	public static string _fileNameValue = "ValueData";
	public static string _nameDataValue = "ValueData.xml";

	/// <summary>
	/// Always reads the resource named by _fileNameValue; a missing resource makes t.text throw, as
	/// in the other loaders.
	/// </summary>
	public static void LoadFile()
	{
		_docValue = new XmlDocument();
		TextAsset t = new TextAsset();
		t = (TextAsset)Resources.Load(_fileNameValue, typeof(TextAsset));
		_docValue.LoadXml(t.text);
		XmlSerializer serializer = new XmlSerializer(typeof(ValueSetSerialization));
		XmlReader xmlReader = new XmlNodeReader(_docValue.ChildNodes[1]);
		ValueSet = (ValueSetSerialization)serializer.Deserialize(xmlReader);

	}
	public static void SaveFile()
	{
		XmlSerializer serializer = new XmlSerializer(typeof(ValueSetSerialization));
		FileStream stream = new FileStream(Application.dataPath + "/Resources/" + _nameDataValue, FileMode.Create);
		serializer.Serialize(stream, ValueSet);
		stream.Close();
	}

	/// <summary>
	/// Writes a single entry: _ener 20, _res1 100, _res2 20, _resC 50 and _resG 30.
	/// </summary>
	public static void CreateNewValueFile()
	{
		ValueSet = new ValueSetSerialization();
		ValueSerialized v = new ValueSerialized();
		v._ener = 20;
		v._res1 = 100;
		v._res2 = 20;
		v._resC = 50;
		v._resG = 30;
		ValueSet.ValueSet.Add(v);

		SaveFile();
	}
}
/// <summary>
/// typeof and default refer to whatever type argument T the caller supplies.
/// </summary>
public static class XMLSaver<T>
{
	/// <summary>
	/// Writes obj to the fixed ChydikiData.xml path whatever T is, so it replaces the file
	/// ChydikireedSerialization.SaveFile writes. The finally block closes the writer even when
	/// serialization throws.
	/// </summary>
	public static void Save(T obj)
	{
		StreamWriter sw = new StreamWriter(Application.dataPath + "/Resources/ChydikiData.xml");
		try
		{
			XmlSerializer xs = new XmlSerializer(typeof(T));
			xs.Serialize(sw, obj);
		}
		catch (System.Runtime.Serialization.SerializationException e)
		{
			Debug.Log("Failed to serialize. Reason: " + e.Message);
			// Rethrows after logging, so callers still see the exception with its stack trace.
			throw;
		}
		finally
		{
			//ensure that the file has been closed
			sw.Close();
		}
	}

	/// <summary>
	/// The argument is replaced by the fixed ChydikiData.xml path. A missing file returns
	/// default(T), which is null for class types, so callers must check for it.
	/// </summary>
	public static T Load(string fileName)
	{
		fileName = Application.dataPath + "/Resources/ChydikiData.xml";
		if (!File.Exists(fileName))
		{
			return default(T);
		}

		StreamReader sr = new StreamReader(fileName);
		try
		{
			XmlSerializer xs = new XmlSerializer(typeof(T));
			return (T)xs.Deserialize(sr);
		}
		catch (System.Runtime.Serialization.SerializationException e)
		{
			Debug.Log("Failed to deserialize. Reason: " + e.Message);
			throw;
		}
		finally
		{
			//ensure that the file has been closed
			sr.Close();
		}

	}
}
