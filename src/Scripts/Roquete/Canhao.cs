using UnityEngine;

public class Canhao : MonoBehaviour {
    // Laser component
    Laser laser;

	// Use this for initialization
	void Start ()
    {
        // Pegar o componente dentro de transform filho 0
        laser = transform.GetChild(0).GetComponent<Laser>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // No update, fazer observar o alvo do raio do laser
        transform.rotation = Quaternion.LookRotation(laser.GetAngle());
    }
}
