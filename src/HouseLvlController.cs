/*
 * Scrolls the tree-house view vertically by touch and turns short taps into selections. On a tap,
 * a collider tagged Level saves the scroll height to PlayerPrefs and loads that level by the
 * collider's name. A collider tagged Chydik opens HouseInfoChudik's panel for the index parsed
 * from the collider's name. While that panel is open, Update ignores all input and stops moving
 * until HideChydikStat clears the flag. Start restores the saved height and asks PreloadLevel to
 * load "Menu", which GoToMap later completes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(HouseInfoChudik))]

public class HouseLvlController : MonoBehaviour
{	
    
    private PreloadLevel preload;
    private HouseInfoChudik SelectorChydik;

    private Vector2 TouchPos;
    private RaycastHit hit;
    private Transform thisTransform;
    private Vector2 FirstTouchPos;
    private bool isMove = false;
    Vector3 posMove = Vector3.zero;
    private bool PreSelect = false;
    private bool NonChydikWiew = false;
    Vector3 SelectedChudikFocus = new Vector3();
    GameObject SelectedChudikGo;

  

    void Awake()
    {
        // Fetched in Awake because Start calls DoLoadLevel on it.
        preload = GetComponent<PreloadLevel>();
    }

	void Start () {               
            SelectorChydik = GetComponent<HouseInfoChudik>();
            thisTransform = transform;            
            // The stored height is read back here; PlayerPrefs returns 0 when the key was never
            // saved.
            thisTransform.position = new Vector3(0, PlayerPrefs.GetFloat("TreeHousePositionY"), -10);
            posMove = thisTransform.position;
            PreSelect = false;
            NonChydikWiew = false;
            preload.DoLoadLevel("Menu");

        }
	
    void LoadLevel(string NameLevel)
    {
        // The chosen level name is stored in ProviderValue.LevelToLoad before the switch to the
        // scene named LoadLevel.
        ProviderValue.LevelToLoad = NameLevel;     
        SceneManager.LoadScene("LoadLevel");
    }

    public void HideChydikStat()
    {
        SelectorChydik.HideChydikStat();
        NonChydikWiew = false;
    }

    public void GoToMap()
    {
        preload.FinalLoadLevel();
    }

    void Update()
    {
        
        // NonChydikWiew is true while the stats panel is open, and it freezes both the glide and
        // touch handling.
        if(!NonChydikWiew)
        {
            
            // Each frame moves a 2.5 × deltaTime fraction of the remaining distance toward
            // posMove, so the view eases to a stop.
            thisTransform.position = Vector3.Lerp(thisTransform.position, posMove, 2.5f * Time.deltaTime);

            if (Input.touchCount > 0)

            {
                var touch = Input.touches[0];

                switch (touch.phase)
                {
                    case TouchPhase.Began:                        
                        FirstTouchPos = touch.position;
                        TouchPos = touch.position;
                        isMove = false;

                        Ray ray = Camera.main.ScreenPointToRay(TouchPos);
                        Physics.Raycast(ray, out hit, 1000f);
                        if (hit.collider != null)
                        {
                            if (hit.collider.CompareTag("Level") || hit.collider.CompareTag("Chydik"))
                            {
                                PreSelect = true;
                            }
                        }
                        break;

                    case TouchPhase.Moved:                        
                        float YMovedPosition = FirstTouchPos.y - touch.position.y;

                        // A drag of more than 10 pixels from the last anchor counts as a scroll
                        // and cancels PreSelect, so lifting the finger then selects nothing.
                        if (YMovedPosition > 10f || YMovedPosition < -10f)
                        {
                            PreSelect = false;
                            TouchPos = touch.position;
                            float HeightMove = FirstTouchPos.y - touch.position.y;
                            if (HeightMove != 0f)
                            {
                                isMove = true;
                                // The target moves by half the pixel delta in world units and is
                                // clamped to y between 1 and 19.58. Worked example: a 40-pixel
                                // drag adds 20; from y 5 that gives 25, which is clamped to 19.58.
                                // Resetting FirstTouchPos makes each step relative to the last
                                // one.
                                posMove = new Vector3(0, thisTransform.position.y + HeightMove / 2, -10);
                                if (posMove.y < 1)
                                {
                                    posMove.y = 1;
                                }
                                else if (posMove.y > 19.58f)                            
                                {
                                    posMove.y = 19.58f;
                                }
                                FirstTouchPos = touch.position;
                            }
                          
                        }

                       
                        
                        break;
                    case TouchPhase.Stationary:

                        // Holding still before any drag cancels the remaining glide by targeting
                        // the current position.
                        if (!isMove)
                        {
                            posMove = transform.position;
                        }
                        break;
                    case TouchPhase.Ended:

                        // TouchPos is the touch-down point or the last drag point, not the lift
                        // point, so a tap selects what was under the finger when it went down.
                        Ray endedRay = Camera.main.ScreenPointToRay(TouchPos);
                        Physics.Raycast(endedRay, out hit, 1000f);
                        if (hit.collider != null)
                        {
                            if (PreSelect)
                            {
                                if (hit.collider.CompareTag("Level"))
                                {
                                    PreSelect = false;
                                    PlayerPrefs.SetFloat("TreeHousePositionY", thisTransform.position.y);
                                    LoadLevel(hit.collider.name);
                                }
                                else if (hit.collider.CompareTag("Chydik"))
                                {
                                    // The collider's name must be a whole-number index; int.Parse
                                    // throws otherwise.
                                    int index = int.Parse(hit.collider.name);
                                    SelectorChydik.ShowChydikStat(index);                                        
                                    // Input stays frozen only if the panel really opened; for a
                                    // locked slot it stays closed and scrolling continues.
                                    NonChydikWiew = SelectorChydik.PanelForStat.activeSelf;
                                    PreSelect = false;
                                }
                            }
                        }
                        break;
                }
            }

        }
           
    }

}
