using UnityEngine;
using UnityEngine.UI;

public class CSVreader : MonoBehaviour
{
    public TextAsset TextAssetData;
    public Text[] stageText;
    public string[] data;
    public int tableSize; 

    void setText()
    {
        for (int j = 0; j < tableSize; j++)
        {
            stageText[j].text = data[j];
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        ReadCSV();
        setText();
    }

    void ReadCSV() {
        data = TextAssetData.text.Split(new string[] { ",", "\n" }, System.StringSplitOptions.None);
        tableSize = data.Length - 1;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
