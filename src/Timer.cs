/*
 * Counts elapsed time and a score in hundredths of a second, and shows it as hours, minutes,
 * seconds and hundredths. The score is persisted through IDataPersistence and decoded back into
 * the display on load.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class Timer : MonoBehaviour, IDataPersistence
{
   float milliseconds;

   float seconds;
   float minutes;
   float hours;

   /// <summary>
   /// Static, so readable from other classes without a reference; it is scoreF truncated.
   /// </summary>
   public static int score;

   float scoreF;

   float time;

   public TextMeshProUGUI displayHours;

   public TextMeshProUGUI displayMins;

   public TextMeshProUGUI displaySecs;

   public TextMeshProUGUI displayMS;


   // Start is called before the first frame update
   void Start()
   {


   }

    // Update is called once per frame
     void Update()
    {


   StartCoroutine("UpdateTimer");


    }



   public void UpdateTimer() {


     milliseconds += Time.deltaTime;

      // Each second adds 100, e.g. 2.5 s gives 250.
      scoreF += (Time.deltaTime * 100);

     score = (int)scoreF;


      // Here milliseconds holds fractional seconds, and at most one second carries per call.
      if (milliseconds >= 1)    {


         milliseconds--;
         seconds++;
      }





      if (seconds >= 60)
      {

         seconds = seconds - 60;
         minutes++;

      }


      if (minutes >= 60)

      {

        minutes = minutes - 60;
        hours++;
      }


       displaySecs.text = seconds.ToString().PadLeft(2,'0');
        displayHours.text = hours.ToString().PadLeft(2, '0');
         displayMins.text = minutes.ToString().PadLeft(2, '0');

        // Converts the fraction to hundredths, capped at 99; e.g. 0.996 rounds to 100 and shows
        // 99.
        displayMS.text = Mathf.Min(Mathf.Round(milliseconds*100), 99).ToString().PadLeft(2, '0');


   }


    

   public void PauseTimer() {

     StopCoroutine("UpdateTimer");
     // Update starts UpdateTimer again every frame, so the timer stands still only while this
     // behaviour is disabled.
     enabled = false;
   }



/// <summary>
/// Decodes the score as hundredths: 372550 gives 50 hundredths, then 3725 s, so 5 seconds, then 62
/// min, so 2 minutes and 1 hour (01:02:05.50).
/// </summary>
public void LoadData(GameData data) 
    {

        scoreF = data.score;

        time = scoreF;

        milliseconds = time%100;
        time = (time-milliseconds)/100;

        seconds = time%60;
        time = (time-seconds)/60;

        minutes = time%60;
        time = (time-minutes)/60;

        hours = time;
        

        displaySecs.text = seconds.ToString().PadLeft(2,'0');
        displayHours.text = hours.ToString().PadLeft(2, '0');
         displayMins.text = minutes.ToString().PadLeft(2, '0');

        displayMS.text = Mathf.Round(milliseconds).ToString().PadLeft(2, '0');

        // milliseconds held hundredths above but counts fractional seconds in UpdateTimer, so it
        // is zeroed; the fraction stays in scoreF.
        milliseconds = 0;


    }

    public void SaveData(ref GameData data) 
    {
       data.score = (int)scoreF;
    }






}
