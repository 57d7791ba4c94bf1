/*
 * Makes a UI piece of the glasses puzzle follow the pointer across the canvas. When its trigger
 * hits its assigned target, it counts toward the blue or red side of the cinema scene's glass
 * game, reveals the target and removes itself. Start needs a CinemaScene in the scene and an
 * object tagged "Canvas".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class GlassesParts : MonoBehaviour, IDragHandler, IBeginDragHandler
{
    #region - private variables -
    Vector3 startPosition;
    Canvas myCanvas;
    Vector2 pos;
    public GameObject itemToCollideWith;
    CinemaScene cinemaScene;
    #endregion
    #region - Start -
    void Start()
    {
        cinemaScene = FindObjectOfType<CinemaScene>();
        myCanvas = GameObject.FindGameObjectWithTag("Canvas").GetComponent<Canvas>();
    }
    #endregion

    #region - Update -
    void Update()
    {

    }
    #endregion
    #region - on pointer methods-
    public void OnBeginDrag(PointerEventData eventData)
    {
        startPosition = GetComponent<RectTransform>().position;
    }

    /// <summary>
    /// Converts the mouse position into the canvas's local space using the canvas camera, then back
    /// to world space, so the piece sits under the pointer for any canvas render mode.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {

        RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition,myCanvas.worldCamera, out pos);
        transform.position = myCanvas.transform.TransformPoint(pos);
    }
    #endregion

    /// <summary>
    /// Only the assigned target counts. Part1 and Part3 add to blue, while Part2 and any other name
    /// add to red. The completion check runs after the counter changes, and destroying the piece
    /// stops it from counting twice.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject == itemToCollideWith)
        {
            if (gameObject.name == "Part1")
            {
                cinemaScene.glassBlueSide += 1;
            }
            else if (gameObject.name == "Part2")
            {
                cinemaScene.glassRedSide += 1;
            }
            else if (gameObject.name == "Part3")
            {
                cinemaScene.glassBlueSide += 1;
            }
            else
            {
                cinemaScene.glassRedSide += 1;
            }

            SoundManager.Instance.Play_OneShot(SoundManager.Instance.sparkles);
            other.GetComponent<Image>().enabled = true;
            other.GetComponent<TransitionRotate>().playForward();
            cinemaScene.CheckGlassGameComplete();
            Destroy(gameObject);
        }
    }
}
