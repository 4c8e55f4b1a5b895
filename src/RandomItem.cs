using UnityEngine;

[System.Serializable]
public class RandomItem
{
    public Item[] availableItems;

    [System.Serializable]
    public struct Item
    {
        public GameObject item;
        public float chance;
        public bool available; //Set to false if you don't want them to drop
    }

    /// <summary>
    /// Weighted pick. For example, chances 2, 0 (unavailable), 3 give the scale 2, 2, 5. A draw in
    /// [0,5) below 2 picks the first item, otherwise the third.
    /// </summary>
    public GameObject GetItem()
    {
        // Used when no item matches.
        GameObject returnItem = availableItems[0].item;

        // ChanceScale will have summed up values of all the percerntages
        float[] chanceScale = new float[availableItems.Length];
        // An unavailable first item adds nothing, as the others don't.
        chanceScale[0] = availableItems[0].available ? availableItems[0].chance : 0;

        //Prepare np the summed up array based on all of the chances of the elements being available
        for (int i = 1; i < chanceScale.Length; i++)
        {
            if (availableItems[i].available)
            {
                chanceScale[i] = chanceScale[i - 1] + availableItems[i].chance;
            }
            else
            {
                chanceScale[i] = chanceScale[i - 1];
            }
        }

        //Generate a random number from 0 to the maximum acumulated value
        float randomNum = Random.Range(0.0f, chanceScale[chanceScale.Length - 1]);

        for (int i = 0; i < chanceScale.Length; i++)
        {
            //Return an item if it is available and if the random number is less or equal to the value in the summed array
            if (availableItems[i].available && randomNum < chanceScale[i])
            {
                returnItem = availableItems[i].item;
                // Ends the loop after the first match.
                i = chanceScale.Length;
            }
        }
        return returnItem;
    }
}
