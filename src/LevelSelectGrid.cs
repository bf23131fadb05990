/*
 * Labels each button in the list with its one-based position, so index 0 shows "1".
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class LevelSelectGrid : MonoBehaviour
{
   public List<GameObject> butts;

   private void Start()
   {
      for (int i = 0; i < butts.Count; i++)
      {
         butts[i].GetComponentInChildren<TextMeshProUGUI>().text = (i + 1).ToString();
      }
   }
}
