using UnityEngine;

public class AsteroidTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Moves along local axes, 0.5 right and 1 up per unit, scaled to 3 units per second.
        this.transform.Translate(new Vector3(0.5f, 1, 0) * Time.deltaTime * 3);
    }
}
