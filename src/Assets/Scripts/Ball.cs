/*
 * Drives the ball of a brick-breaking game and sells three upgrades that change its scoring. Start
 * launches the body upward and writes the starting prices into the upgrade labels. Update caps the
 * ball's speed and relaunches it if it leaves a ±25 box. Passing a "Half" trigger flips its
 * vertical motion and marks it half-value until the next paddle ("Player") hit. Hitting a brick
 * pays funds through GameManager, lowers the brick count and destroys the brick. Each Upgrade
 * method checks its limit and the player's funds, applies its effect, charges GameManager, then
 * raises the price and refreshes its labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ball : MonoBehaviour
{
    //variables for physics
    public Rigidbody2D rb;
    public float ballSpeed;

    //variables for being halved
    public bool isHalf;

    //variables for ball speed upgrades
    public int ballUpgradeCount;
    /// <summary>
    /// The purchase guard and the max-out check both compare against this limit. If the count
    /// already starts at or above it, no purchase is ever allowed.
    /// </summary>
    public int ballUpgradeLimit = 6;
    public int ballSpeedUpgradePrice;
    public Button ballUpButton;
    public Text ballUpButtonText;
    public Text ballUpText;

    //variables for sprites
    public Transform explosion;
    public SpriteRenderer spriteRenderer;
    public Sprite defaultSprite;
    public Sprite halfSprite;

    //variables for brick upgrades
    public GameManager gm;
    public AudioSource audio;
    public int brickUpgradeCount;
    public int brickUpgradeLimit = 6;
    public int brickValueUpgradePrice;
    public int brickExtraPoints;
    public Button brickUpButton;
    public Text brickUpButtonText;
    public Text brickUpText;

    //variables for paddle multiplier upgrades
    public int paddleMultUpgradeCount;
    public int paddleMultUpgradeLimit = 2;
    public int paddleMultUpgradePrice;
    /// <summary>
    /// Multiplier for full-value brick hits. It starts at 1, so a hit before any upgrade pays
    /// points plus bonus unchanged.
    /// </summary>
    public int paddleMultExtraPoints = 1;
    public Button paddleMultUpButton;
    public Text paddleMultUpButtonText;
    public Text paddleMultUpText;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        rb.AddForce(Vector2.up * ballSpeed);
        audio = GetComponent<AudioSource>();

        // Prices are assigned here, so any inspector values for the three prices are overwritten
        // at launch.
        ballSpeedUpgradePrice = 20;
        ballUpText.text = "Ball Speed " + ballUpgradeCount + "/" + ballUpgradeLimit;
        ballUpButtonText.text = "UPGRADE $" + ballSpeedUpgradePrice;

        brickValueUpgradePrice = 30;
        brickUpText.text = "Brick Value " + brickUpgradeCount + "/" + brickUpgradeLimit;
        brickUpButtonText.text = "UPGRADE $" + brickValueUpgradePrice;

        paddleMultUpgradePrice = 75;
        paddleMultUpText.text = "Paddle Multiplier " + paddleMultUpgradeCount + "/" + paddleMultUpgradeLimit;
        paddleMultUpButtonText.text = "UPGRADE $" + paddleMultUpgradePrice;
    }
    
    void Update()
    {
        //keeps the speed of the ball capped at 'ballSpeed' variable
        rb.velocity = Vector2.ClampMagnitude(rb.velocity, ballSpeed);

        // A ball more than 25 units from the origin on either axis counts as lost. It is moved to
        // (-9, -6) and pushed upward with twice the launch force, and the clamp at the top of
        // Update trims its speed back to ballSpeed on later frames.
        if (rb.position.x > 25 || rb.position.x < -25 || rb.position.y > 25 || rb.position.y < -25)
        {
            //reset position back to start
            rb.position = Vector2.zero;
            rb.position = new Vector2(-9, -6);
            rb.AddForce(Vector2.up * ballSpeed * 2);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        //checks if colliding object has the specific tag
        if (other.CompareTag("Half"))
        {
            // Only the vertical component is negated, so the ball keeps its sideways travel. It
            // stays half-value until OnCollisionEnter2D sees the paddle.
            isHalf = true;
            //reverse veloicty of ball for half position change
            rb.velocity = new Vector2(rb.velocity[0], -rb.velocity[1]);
            spriteRenderer.sprite = halfSprite;
        }
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        //collision with player resets the sprite
        if (other.transform.CompareTag("Player"))
        {
            isHalf = false;
            spriteRenderer.sprite = defaultSprite;
        }

        //collision with brick detroys the brick and awards player funds
        if (other.transform.CompareTag("Brick"))
        {
            // Half hits use integer division and ignore the paddle multiplier. With points 5 and a
            // bonus of 2, a half hit pays 7 / 2 = 3, while a full hit with multiplier 2 pays (5 +
            // 2) * 2 = 14. The hit object must carry a Brick component for GetComponent to return
            // its points.
            if (isHalf)
            {
                //award funds to player
                gm.UpdateFunds((other.gameObject.GetComponent<Brick>().points + brickExtraPoints) / 2);
            }
            else
            {
                gm.UpdateFunds((other.gameObject.GetComponent<Brick>().points + brickExtraPoints) * paddleMultExtraPoints);
            }

            //update brick count
            gm.UpdateBrickCount();

            // The brick count is lowered before the brick is destroyed. The explosion is placed at
            // the brick's position and rotation and removes itself after 2.5 seconds.
            audio.Play();
            //instantiate an explosion then destroy it
            //prefab colliding with is destroyed as well
            Destroy(Instantiate(explosion, other.transform.position, other.transform.rotation).gameObject, 2.5f);
            Destroy(other.gameObject);
        }
    }

    public void UpgradeBallSpeed()
    {
        // Velocity and ballSpeed are scaled together so the cap in Update does not pull the ball
        // back to its old speed. Six upgrades multiply speed by 1.06^6, about 1.42, at prices 20,
        // 25, 30, 35, 40 and 45.
        if(ballUpgradeCount < ballUpgradeLimit && gm.GetFunds() >= ballSpeedUpgradePrice)
        {
            //update speed and velocity of ball
            rb.velocity = new Vector2(rb.velocity.x * 1.06f, rb.velocity.y * 1.06f);
            ballSpeed *= 1.06f;

            //iterate upgrade count
            ballUpgradeCount += 1;

            //update funds
            gm.SubFunds(ballSpeedUpgradePrice);
            
            //increment ball upgrade price
            ballSpeedUpgradePrice += 5;
            ballUpText.text = "Ball Speed " + ballUpgradeCount + "/" + ballUpgradeLimit;
            ballUpButtonText.text = "UPGRADE $" + ballSpeedUpgradePrice;

            //if the player maxes out the speed increase, disable buuton
            if (ballUpgradeCount == ballUpgradeLimit)
            {
                // This runs after the labels are written, so MAXED OUT! replaces the new price
                // text.
                ballUpButton.interactable = false;
                ballUpButtonText.text = "MAXED OUT!";
            }
        }
    }

    public void UpgradeBrickValue()
    {
        // Each purchase adds 2 to every brick's payout. Six purchases reach +12, at prices from 30
        // to 80 in steps of 10.
        if (brickUpgradeCount < brickUpgradeLimit && gm.GetFunds() >= brickValueUpgradePrice)
        {
            //update bricks extra points value
            brickExtraPoints += 2;

            //iterate upgrade count
            brickUpgradeCount += 1;

            //update funds
            gm.SubFunds(brickValueUpgradePrice);

            //increment brick upgrade price
            brickValueUpgradePrice += 10;
            brickUpText.text = "Brick Value " + brickUpgradeCount + "/" + brickUpgradeLimit;
            brickUpButtonText.text = "UPGRADE $" + brickValueUpgradePrice;

            //if the player maxes out the brick value increase, disable buuton
            if (brickUpgradeCount == brickUpgradeLimit)
            {
                brickUpButton.interactable = false;
                brickUpButtonText.text = "MAXED OUT!";
            }
        }
    }

    public void UpgradePaddleMultiplier()
    {
        // Two purchases raise the full-hit multiplier from 1 to 3, at prices 75 and 100.
        if (paddleMultUpgradeCount < paddleMultUpgradeLimit && gm.GetFunds() >= paddleMultUpgradePrice)
        {
            //update paddle multiplier value
            paddleMultExtraPoints++;

            //iterate upgrade count
            paddleMultUpgradeCount += 1;

            //update funds
            gm.SubFunds(paddleMultUpgradePrice);

            //increment paddle multiplier upgrade price
            paddleMultUpgradePrice += 25;
            paddleMultUpText.text = "Paddle Multiplier " + paddleMultUpgradeCount + "/" + paddleMultUpgradeLimit;
            paddleMultUpButtonText.text = "UPGRADE $" + paddleMultUpgradePrice;

            //if the player maxes out the multiplier increase, disable buuton
            if (paddleMultUpgradeCount == paddleMultUpgradeLimit)
            {
                paddleMultUpButton.interactable = false;
                paddleMultUpButtonText.text = "MAXED OUT!";
            }
        }
    }
}
