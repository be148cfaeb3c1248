/*
 * Asset holding one mesh per letter, looked up by index or by letter. The string lookup
 * upper-cases its input and maps A through Z to 0 through 25, so the array needs at least 26
 * meshes in alphabet order. Ñ shares N's slot. Any other input, such as a space or a digit, falls
 * to index 0 and gets the same mesh as A.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Letras", menuName = "ScriptableObjects/Letra", order = 1)]
public class ScriptableLetra : ScriptableObject
{

    [SerializeField]
    Mesh[] lettersMeshArr;


    /// <summary>
    /// There is no range check: an index outside lettersMeshArr throws IndexOutOfRangeException.
    /// </summary>
    public Mesh GetMesh(int _n)
    {
        return lettersMeshArr[_n];
    }

    public Mesh GetMesh(string _letra)
    {

        int number = 0;

        // Upper-casing makes the match case-insensitive, so "q" gives 16 just like "Q".
        switch (_letra.ToUpper())
        {
            case "A":
                number = 0;
                break;
            case "B":
                number = 1;
                break;
            case "C":
                number = 2;
                break;
            case "D":
                number = 3;
                break;
            case "E":
                number = 4;
                break;
            case "F":
                number = 5;
                break;
            case "G":
                number = 6;
                break;
            case "H":
                number = 7;
                break;
            case "I":
                number = 8;
                break;
            case "J":
                number = 9;
                break;
            case "K":
                number = 10;
                break;
            case "L":
                number = 11;
                break;
            case "M":
                number = 12;
                break;
            case "N":
                number = 13;
                break;
            // Ñ reuses N's mesh at 13 instead of having its own slot, which keeps O at 14.
            case "Ñ":
                number = 13;
                break;
            case "O":
                number = 14;
                break;
            case "P":
                number = 15;
                break;
            case "Q":
                number = 16;
                break;
            case "R":
                number = 17;
                break;
            case "S":
                number = 18;
                break;
            case "T":
                number = 19;
                break;
            case "U":
                number = 20;
                break;
            case "V":
                number = 21;
                break;
            case "W":
                number = 22;
                break;
            case "X":
                number = 23;
                break;
            case "Y":
                number = 24;
                break;
            case "Z":
                number = 25;
                break;
            // Unlisted strings, including ones longer than one character, leave number at 0.
            default:
                break;
        }

        // With fewer than 26 meshes, letters past the array length throw here.
        return lettersMeshArr[number];
    }
}
