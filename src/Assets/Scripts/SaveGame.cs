/*
 * Writes the GameManager's funds and its five part flags into PlayerPrefs, under the keys
 * GameManager reads at Start, or resets all of them to 0. The values are copied through private
 * fields before being stored.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SaveGame : MonoBehaviour
{
    //get reference to game manager
    public GameManager gm;

    //private variables for storing stats
    private int funds;
    private int part1Bought;
    private int part2Bought;
    private int part3Bought;
    private int part4Bought;
    private int part5Bought;

    private void Start()
    {
        
    }
   
    private void Update()
    {
        
    }

    public void SaveStats()
    {
        //store game managers stats into local variables
        funds = gm.GetFunds();
        part1Bought = gm.fluxBought;
        part2Bought = gm.transformerBought;
        part3Bought = gm.generatorBought;
        part4Bought = gm.gyrostatBought;
        part5Bought = gm.loveBought;

        //store the current stats
        PlayerPrefs.SetInt("Funds", funds);
        PlayerPrefs.SetInt("Part1", part1Bought);
        PlayerPrefs.SetInt("Part2", part2Bought);
        PlayerPrefs.SetInt("Part3", part3Bought);
        PlayerPrefs.SetInt("Part4", part4Bought);
        PlayerPrefs.SetInt("Part5", part5Bought);
    }

    /// <summary>
    /// Zeroed keys read the same as missing ones, so the next GameManager.Start begins with no
    /// funds and every part button enabled.
    /// </summary>
    public void ClearStats()
    {
        //reset the stored stats
        PlayerPrefs.SetInt("Funds", 0);
        PlayerPrefs.SetInt("Part1", 0);
        PlayerPrefs.SetInt("Part2", 0);
        PlayerPrefs.SetInt("Part3", 0);
        PlayerPrefs.SetInt("Part4", 0);
        PlayerPrefs.SetInt("Part5", 0);
    }
}
