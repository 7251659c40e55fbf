/*
 * Holds the base funds a brick pays when the ball destroys it.
 */
using UnityEngine;

public class Brick : MonoBehaviour
{
    //store the value of a brick
    public int points;
}
