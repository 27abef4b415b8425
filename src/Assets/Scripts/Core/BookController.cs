/*
 * Copies a Stats object's five values into the book's text labels, shows a material cost line, and
 * hides the part tooltip found by name in the scene.
 */
using UnityEngine;
using TMPro;


public class BookController : MonoBehaviour
{
    public TextMeshProUGUI Strength;
    public TextMeshProUGUI Dexterity;
    public TextMeshProUGUI Constitution;
    public TextMeshProUGUI Luck;
    public TextMeshProUGUI Endurance;
    public TextMeshProUGUI AnimationCost;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public void UpdateBookStat(Stats TheseStats, int Cost)
    {
        Strength.text = TheseStats.Strength.ToString();
        Endurance.text = TheseStats.Endurance.ToString();
        Dexterity.text = TheseStats.Dexterity.ToString();
        Constitution.text = TheseStats.Constitution.ToString();
        Luck.text = TheseStats.Luck.ToString();

        // Cost only decides whether a price is shown. The price itself is the sum of the five
        // stats divided by 4 and truncated, so 3+4+5+2+6 = 20 gives 5 gold.
        if (Cost != 0)
            AnimationCost.text = "Material Cost:"+((int)((TheseStats.Strength + TheseStats.Endurance+ TheseStats.Dexterity + TheseStats.Constitution + TheseStats.Luck)/4f)).ToString()+" gold.";
        else
            AnimationCost.text = "No cost.";

        GameObject.Find("PartTooltip").GetComponent<PartToolTip>().ToolTip.SetActive(false);
    }

}
