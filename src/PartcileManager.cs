/*
 * Lazily finds the scene's instance for static access and plays the game-over sequence once: it
 * tells the camera the game is over and spawns an explosion at the master player's body.
 */
using UnityEngine;

public class PartcileManager : MonoBehaviour {

    private static PartcileManager instance;
    [SerializeField]
    private GameObject GameOverExplosionPrefab;
    public MoveCamera cam;
    private bool isGameOver = false;

    public static PartcileManager GetInstance()
    {
        // Caches the first instance found; returns null if the scene has none.
        instance = instance == null ? (PartcileManager)FindObjectOfType(typeof(PartcileManager)) : instance;
        return instance;
    }

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    public void GameOverExplosion()
    {
        // The flag means that repeated calls produce only one camera change and one explosion.
        if (!isGameOver)
        {
            cam.GameOver();
            Instantiate(GameOverExplosionPrefab, FindObjectOfType<MasterPlayerBody>().transform.position, Quaternion.identity);
            isGameOver = true;
        }
    }
}
