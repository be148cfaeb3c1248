/*
 * Fills a UI Text of charAmount spaces with letters as H, J or A is pressed, each press writing
 * its letter at a random position not used before. indexs holds the positions still free, and once
 * it is empty, key presses no longer change the text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextWall : MonoBehaviour
{
    public int charAmount;
    public List<int> indexs = new List<int>();

    string chars = "";
    public Text text;

    private void Start()
    {
        // The blank string and the list 0 to charAmount-1 are built together, so every list entry
        // is a valid position in chars; a charAmount of 0 leaves both empty.
        for(int i = 0; i< charAmount; i++)
        {
            chars += " ";

            indexs.Add(i);
        }

        text.text = chars;
     }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.H) || Input.GetKeyDown(KeyCode.J) || Input.GetKeyDown(KeyCode.A))
        {
            string newText = "";

            if(Input.GetKeyDown(KeyCode.H))
            {
                newText = "H";
            }

            if(Input.GetKeyDown(KeyCode.J))
            {
                newText = "J";
            }

            // Later checks overwrite earlier ones, so when several keys go down in the same frame,
            // A wins over J and J over H.
            if (Input.GetKeyDown(KeyCode.A))
            {
                newText = "A";
            }

            if (indexs.Count > 0)
            {
                int index = Random.Range(0, indexs.Count); // Select a random index
                // Removing then inserting one character keeps the length at charAmount, so the
                // positions left in indexs stay valid.
                chars = chars.Remove(indexs[index], 1);
                chars = chars.Insert(indexs[index], newText);

                indexs.RemoveAt(index); // Remove the used position

                text.text = chars;
            }

    
        }
        
    }
}
