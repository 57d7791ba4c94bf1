/*
 * Each frame this grows the object's scale by 0.01 toward 0.9 and counts gameTime down, shows its
 * whole seconds as text, and hides miniGame once it reaches zero; a heart release snaps the scale
 * back to 0.3.
 */
using UnityEngine;
using UnityEngine.UI;

public class MIniGame : MonoBehaviour
{
    public float gameTime;
    public Text gameTimeText;
    public GameObject miniGame;
    void Start ()
    {
    }

    void Update()
    {
        if (transform.localScale.x < 0.9f)
        {
            if (transform.localScale.y < 0.9f)
            {
                // Both axes grow together, so a scale of 0.3 takes about 60 frames to pass 0.9.
                transform.localScale = new Vector2(transform.localScale.x + 0.01f, transform.localScale.y + 0.01f);
            }
        }
        if (gameTime > 0)
        {
            gameTime -= Time.deltaTime;
        }
        gameTimeText.text = (int)gameTime + "";
        if (gameTime <= 0)
        {

            miniGame.SetActive(false);
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.name == "boundry")
        {
            Debug.Log("Game Over");
        }
    }
    public void OnHeartPointerDown()
    {
    }
    public void OnHeartPointerUp()
    {
        transform.localScale = new Vector2(0.3f,0.3f);
    }
}
