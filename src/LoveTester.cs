/*
 * Every frame it reads the InputField on this object and writes a result into output's Text. Text
 * with no slash is reduced to a number from 1 to 5. Text with a slash gives two names: each is
 * reduced the same way, their sum is reduced again, and the result is mapped to a label. The
 * reduction sums the characters' UTF-16 codes and then returns the largest divisor of that sum
 * from range down to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoveTester : MonoBehaviour
{
    public GameObject output;

    private string imput;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The component is fetched anew every frame, so this object must keep an InputField for as
        // long as it is active.
        imput = gameObject.GetComponent<InputField>().text;

        parseImput();
        
    }

    private void parseImput()
    {
        if (imput.Contains("/"))
        {
            // The first name is everything before the slash, the second everything after it.
            string p1 = imput.Substring(0, imput.IndexOf("/"));
            // IndexOf finds the first slash, so "a/b/c" splits into "a" and "b/c".
            string p2 = imput.Substring(imput.IndexOf("/") + 1);
            output.GetComponent<Text>().text = parseRelitveLove(relitiveLove(parsedLove(codeSum(p1), 5), parsedLove(codeSum(p2), 5)));
        }
        else
        {
            output.GetComponent<Text>().text = parsedLove(codeSum(imput), 5).ToString();
        }
    }

    private string parseRelitveLove(int love)
    {
        // Each reduced name is 1 to 5, so sums run from 2 to 10. Sums of 3, 6 or 9 reduce to 3 and
        // give "True Love". Only a sum of 2 gives the "One sided" label.
        if (love == 3)
            return "True Love";
        else if (love == 2)
            return "One sided love";
        else return "No Love found";
    }

    private int relitiveLove(int one, int two)
    {
        // For example, reduced values 1 and 2 sum to 3. 3 is not divisible by 5 or 4 but is
        // divisible by 3, so the result is 3.
        int love = Mathf.Abs(one + two);
        love = parsedLove(love);
        return love;
    }

    private int parsedLove(int value, int range = 5)
    {
        // Every value is divisible by 1, so 0 is returned only when range is 0 or less. A value of
        // 0, such as an empty name, returns range itself, which is 5 by default.
        for (int i = range; i > 0; i--)
        {
                if (value % i == 0)
                {
                    return i;
                }
        }
        return 0;
    }
 
    private int codeSum(string name)
    {
        char[] nameArray = name.ToCharArray();

        int code = 0;

        foreach (char letter in nameArray)
        {
            // Each char adds its UTF-16 code, so "ab" gives 97 + 98 = 195, which reduces to 5.
            code += letter;
        }
        return code;
    }


}
