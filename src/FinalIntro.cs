using UnityEngine;

public class FinalIntro : MonoBehaviour
{
    private MasterScript master;
    // Start is called before the first frame update
    void Start()
    {
        master = GameObject.Find("GameManager").GetComponent<MasterScript>();
    }

    /// <summary>
    /// Starts the search line on every entry once gameStart is set; nothing here prevents repeats.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player" && master.gameStart == true)
        {
            master.voice.StartSearch();
        }
    }
}
