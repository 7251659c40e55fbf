/*
 * Keeps the player's funds, the brick layouts and the five parts the player can buy. Start reads
 * saved funds and part flags from PlayerPrefs (missing keys read as 0) and counts the bricks in
 * the scene. Ball then adds and charges funds and reports each destroyed brick. When the brick
 * count runs out, the next layout prefab is spawned, cycling back to the first. Buying a part sets
 * its flag to 1, disables its button and checks whether all five parts are owned; if so, the
 * WinScreen scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    //store player points
    public int funds;
    public Text fundsText;

    //audio
    public AudioSource audio;

    //bricks that need to be destroyed per layout
    public int brickCount;
    public Transform[] layouts;
    /// <summary>
    /// Index of the most recently chosen layout. With more than one layout, the first cleared set
    /// spawns index 1, so layouts[0] is spawned only after the cycle wraps.
    /// </summary>
    public int currLayout = 0;

    //prices for each robotic part
    public int fluxPrice = 50;
    public int transformerPrice = 125;
    public int generatorPrice = 250;
    public int gyrostatPrice = 500;
    public int lovePrice = 750;

    //parts bought tracking
    public int fluxBought = 0;
    public Button fluxButton;
    public int transformerBought = 0;
    public Button transformerButton;
    public int generatorBought = 0;
    public Button generatorButton;
    public int gyrostatBought = 0;
    public Button gyrostatButton;
    public int loveBought = 0;
    public Button loveButton;

    void Start()
    {
        //load any funds from previous game
        audio = GetComponent<AudioSource>();
        // Funds come back from the previous session's save; the part flags are restored afterwards
        // in CheckOnLoad.
        funds = PlayerPrefs.GetInt("Funds");
        fundsText.text = "FUNDS: " + funds;

        //get all current bricks in scene and store
        brickCount = GameObject.FindGameObjectsWithTag("Brick").Length;

        CheckOnLoad();
    }

    private void CheckOnLoad()
    {
        //check saved amounts
        fluxBought = PlayerPrefs.GetInt("Part1");
        transformerBought = PlayerPrefs.GetInt("Part2");
        generatorBought = PlayerPrefs.GetInt("Part3");
        gyrostatBought = PlayerPrefs.GetInt("Part4");
        loveBought = PlayerPrefs.GetInt("Part5");

        //turn on and off buttons as needed
        if(fluxBought == 1)
        {
            fluxButton.interactable = false;
            CheckWin();
        }
        if (transformerBought == 1)
        {
            transformerButton.interactable = false;
            CheckWin();
        }
        if (generatorBought == 1)
        {
            generatorButton.interactable = false;
            CheckWin();
        }
        if (gyrostatBought == 1)
        {
            gyrostatButton.interactable = false;
            CheckWin();
        }
        if (loveBought == 1)
        {
            loveButton.interactable = false;
            CheckWin();
        }
    }

    void Update()
    {
        
    }

    //getter for funds
    public int GetFunds()
    {
        return funds;
    }

    //upate funds and UI
    public void UpdateFunds(int newFunds)
    {
        funds += newFunds;
        fundsText.text = "FUNDS: " + funds;
    }

    //subtract funds and UI
    public void SubFunds(int subtractFunds)
    {
        // Funds have no floor at zero here; the Buy and Upgrade callers check funds before
        // charging.
        funds -= subtractFunds;
        fundsText.text = "FUNDS: " + funds;
    }

    //handle updating and layouts
    public void UpdateBrickCount()
    {
        brickCount--;

        // With three layouts the index cycles 0 → 1 → 2 → 0.
        if(brickCount <= 0)
        {
            //cycle between the number of layouts
            if(currLayout >= layouts.Length - 1)
            {
                currLayout = 0;
            }
            else
            {
                currLayout++;
            }
            LoadLayout();
        }
    }

    /// <summary>
    /// The brick whose hit triggered this spawn is still found by FindGameObjectsWithTag, because
    /// Destroy takes effect at the end of the frame. The - 1 leaves it out of the count.
    /// </summary>
    private void LoadLayout()
    {
        //create a new layout
        Instantiate(layouts[currLayout]);

        //update brick count
        brickCount = GameObject.FindGameObjectsWithTag("Brick").Length - 1;
    }

    public void BuyFlux()
    {
        //check for purchase price
        if(funds >= fluxPrice)
        {
            // Each Buy method follows the same order: set the flag, disable the button, charge,
            // play the sound, then call CheckWin. This way, a purchase that completes the set is
            // charged before the scene changes. Flags stay only in memory until SaveGame.SaveStats
            // writes them.
            fluxBought = 1;
            fluxButton.interactable = false;
            SubFunds(fluxPrice);
            audio.Play();
            CheckWin();
        }
    }
    
    public void BuyTransformer()
    {
        //check for purchase price
        if (funds >= transformerPrice)
        {
            transformerBought = 1;
            transformerButton.interactable = false;
            SubFunds(transformerPrice);
            audio.Play();
            CheckWin();
        }
    }

    public void BuyGenerator()
    {
        //check for purchase price
        if (funds >= generatorPrice)
        {
            generatorBought = 1;
            generatorButton.interactable = false;
            SubFunds(generatorPrice);
            audio.Play();
            CheckWin();
        }
    }

    public void BuyGyrostat()
    {
        //check for purchase price
        if (funds >= gyrostatPrice)
        {
            gyrostatBought = 1;
            gyrostatButton.interactable = false;
            SubFunds(gyrostatPrice);
            audio.Play();
            CheckWin();
        }
    }

    public void BuyLove()
    {
        //check for purchase price
        if (funds >= lovePrice)
        {
            loveBought = 1;
            loveButton.interactable = false;
            SubFunds(lovePrice);
            audio.Play();
            CheckWin();
        }
    }

    private void CheckWin()
    {
        //if player has everything, load win scene
        if(fluxBought == 1 && transformerBought == 1 && generatorBought == 1 && gyrostatBought == 1 && loveBought == 1)
        {
            SceneManager.LoadScene("WinScreen");
        }
    }
}
