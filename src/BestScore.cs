using LootLocker.Requests;
using UnityEngine;
using TMPro;


/// <summary>
/// Empty component with no fields or behaviour; the player's own best time is shown by
/// ThisPlayerScore.
/// </summary>
public class BestScore : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
