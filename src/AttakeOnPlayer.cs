using UnityEngine;

public class AttakeOnPlayer : MonoBehaviour {
    CharLife clf;
    // Use this for initialization
    void Start () {
        GetComponent<AIChar>().SetAttakedTarged(FindObjectOfType<CharParameters>().transform);
        clf = GetComponent<CharLife>();
    }
	
	// Update is called once per frame
	void Update () {
        // Runs once the attacker has no CharLife or its lifes reach zero; the component removes
        // itself so the job completes only once.
        if(clf == null || clf.lifes <= 0)
        {
            Destroy(this);
            JobsGenerator.inst.Complete();
        }
	}
}
