using UnityEngine;

public class ComixShower : MonoBehaviour {

    public static ComixShower Instance;

    public GameObject comix;
    // Use this for initialization


    void Awake()
    {
        Instance = this;
    }
    void Start () {
        ShowComix();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void ShowComix()
    {
        comix.SetActive(true);
    }
}
