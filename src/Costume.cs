/*
 * Holds the fifteen optional face and head pieces of a player; CostumeManager turns them all off,
 * then turns on the ones its chosen costume needs.
 */
using UnityEngine;

public class Costume : MonoBehaviour
{
    public GameObject birdHair;
    public GameObject birdMouth;
    public GameObject cowBurun;
    public GameObject cowEars;
    public GameObject cowHorn;
    public GameObject duckMouth;
    public GameObject giraffeBurun;
    public GameObject giraffeEar;
    public GameObject giraffeHorn;
    public GameObject ladybugHorn;
    public GameObject pandaBurun;
    public GameObject pandaEar;
    public GameObject pigBurun;
    public GameObject pigEars;
    public GameObject sealionMouth;
}
