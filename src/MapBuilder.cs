/*
 * Builds numbered level buttons both in the editor and at play time. Spawn clones the btn prefab,
 * appends it to Btns and names it by the new list count. It then adds one child sprite per decimal
 * digit of that count, picked from Numbers by digit value. DeleteBtn removes a button from both
 * the scene and Btns.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class MapBuilder : MonoBehaviour
{
    ///Спрайт для постройки кнопки
    public GameObject btn;
    ///Лист кнопок
    public List<GameObject> Btns = new List<GameObject>();
    public List<Sprite> Numbers = new List<Sprite>();

    ///Спавн кнопок
    public void Spawn()
    {
        if (btn == null)
        {
            btn = new GameObject();
        }
        GameObject btnOblect = Instantiate(btn, Vector3.zero, Quaternion.identity);
        Btns.Add(btnOblect);
        btnOblect.name = string.Empty + Btns.Count;
        int _itrationToPrefabNumbers = 0;
        float _positionX = 0f;
        int _countInt = Btns.Count;
        //Поставить сдвиг вправо на количество число в префабе
        if (_countInt > 99)
        {
            _itrationToPrefabNumbers = 3;
            _positionX = -0.4f;
        }
        else if (_countInt > 9)
        {
            _itrationToPrefabNumbers = 2;
            _positionX = -0.2f;
        }
        else
        {
            _itrationToPrefabNumbers = 1;
            _positionX = 0f;
        }
        for (int i = 0; i < _itrationToPrefabNumbers; i++)
        {
            int resultInt = GetInt(_countInt, i);
            GameObject number = new GameObject();
            number.transform.parent = btnOblect.transform;
            number.transform.localPosition = new Vector3(_positionX + 0.43f * i, 0f, -0.3f);
            SpriteRenderer rend = number.AddComponent(typeof(SpriteRenderer)) as SpriteRenderer;
            rend.sortingOrder = 1;
            // Numbers needs a sprite at every index 0 to 9, since the digit value is the index.
            rend.sprite = Numbers[resultInt];
            number.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }
    public int GetInt(int FromInt, int index)
    {
        // Returns the digit at the given position from the left of the decimal text, e.g.
        // GetInt(305, 1) is 0; an index past the last digit throws.
        char[] pInChars = FromInt.ToString().ToCharArray();
        return int.Parse(pInChars[index].ToString());
    }
    ///Удаляем кнопку
    public void DeleteBtn(int index)
    {
        // DestroyImmediate works in edit mode, where Destroy is not allowed; names of the
        // remaining buttons are left as they were.
        DestroyImmediate(Btns[index]);
        Btns.RemoveAt(index);
    }
}
