using UnityEngine;

public class AttakeOnPlayer : MonoBehaviour {
    CharLife charLife;
    // Use this for initialization
    void Start () {
        GetComponent<AIChar>().SetAttakedTarget(FindObjectOfType<CharParameters>().transform);
        charLife = GetComponent<CharLife>();
    }
	
	// Update is called once per frame
	void Update () {
        // Runs once the attacker has no CharLife or its lifes reach zero; the component removes
        // itself so the job completes only once.
        if(charLife == null || charLife.lifes <= 0)
        {
            Destroy(this);
            JobsGenerator.inst.Complete();
        }
	}
}
