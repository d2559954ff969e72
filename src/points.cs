/*
 * Awards pointvalue to the shared score and to the current ball's total each time something enters
 * its trigger or collides with it, then refreshes the score text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class points : MonoBehaviour
{
    public int pointvalue;
    gameSystem gameSystemScript;
    public GameObject ball;

    // Start is called before the first frame update
    void Start()
    {
        gameSystemScript = FindObjectOfType<gameSystem>();
    }

    // Update is called once per frame
    public void Update()
    {
        
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        StorePoints();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
       StorePoints();
    }

    void StorePoints()
    {
        // This total is paid again, times the multiplier, when the ball drains.
        gameSystemScript.pointsPerBall += pointvalue;
        gameSystemScript.score += pointvalue;
        gameSystemScript.UpdateScore();
    }

}
