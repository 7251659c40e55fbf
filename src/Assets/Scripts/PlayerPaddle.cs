/*
 * Moves the paddle sideways from the Horizontal input axis and clamps it to a fixed strip.
 * Whenever the ball touches it, the paddle plays a sound and briefly shows a hit sprite.
 * UpgradePaddleSpeed spends GameManager funds to raise the movement speed and updates its own
 * labels, following the same pattern as the ball upgrades.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerPaddle : MonoBehaviour
{
    public float speed;
    public SpriteRenderer spriteRenderer;
    public Sprite defaultSprite;
    public Sprite onHitSprite;

    public int paddleUpgradeCount;
    public int paddleUpgradeLimit = 8;
    public int paddleSpeedUpgradePrice;
    public Button paddleUpButton;
    public Text paddleUpButtonText;
    public Text paddleUpText;

    public GameManager gm;
    public AudioSource audio;

    void Start()
    {
        audio = GetComponent<AudioSource>();
        paddleSpeedUpgradePrice = 15;
        paddleUpText.text = "Paddle Speed " + paddleUpgradeCount + "/" + paddleUpgradeLimit;
        paddleUpButtonText.text = "UPGRADE $" + paddleSpeedUpgradePrice;
    }
    
    void Update()
    {
        // The allowed x range is -14.95 to -2.85. The paddle moves first and is then snapped back
        // to whichever edge it crossed.
        float xRIGHT = -2.85f;
        float xLEFT = -14.95f;

        float xRaw = Input.GetAxis("Horizontal");
        // GetAxis gives a value from -1 to 1, so speed is in world units per second.
        transform.Translate(Vector2.right * xRaw * Time.deltaTime * speed);

        //keep paddle in bounds
        if(transform.position.x <= xLEFT)
        {
            transform.position = new Vector2(xLEFT, transform.position.y);
        }
        else if (transform.position.x >= xRIGHT)
        {
            transform.position = new Vector2(xRIGHT, transform.position.y);
        }
    }

    /// <summary>
    /// Shows onHitSprite for waitTime seconds, then restores defaultSprite. Overlapping hits each
    /// start their own coroutine.
    /// </summary>
    private IEnumerator SpriteChanger(float waitTime)
    {
        spriteRenderer.sprite = onHitSprite;
        yield return new WaitForSeconds(waitTime);
        spriteRenderer.sprite = defaultSprite;
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.transform.CompareTag("Ball"))
        {
            audio.Play();
            StartCoroutine(SpriteChanger(0.1f));
        }
        
    }

    public void UpgradePaddleSpeed()
    {
        // Each purchase adds 1 to speed. Eight purchases cost from 15 to 50 in steps of 5, 260 in
        // total.
        if (paddleUpgradeCount < paddleUpgradeLimit && gm.GetFunds() >= paddleSpeedUpgradePrice)
        {
            //increment speed
            speed += 1;

            //iterate upgrade count
            paddleUpgradeCount += 1;

            //update funds
            gm.SubFunds(paddleSpeedUpgradePrice);

            //increment paddle upgrade price
            paddleSpeedUpgradePrice += 5;
            paddleUpText.text = "Paddle Speed " + paddleUpgradeCount + "/" + paddleUpgradeLimit;
            paddleUpButtonText.text = "UPGRADE $" + paddleSpeedUpgradePrice;

            //if the player maxes out the speed increase, disable buuton
            if (paddleUpgradeCount == paddleUpgradeLimit)
            {
                paddleUpButton.interactable = false;
                paddleUpButtonText.text = "MAXED OUT!";
            }
        }
    }
}
