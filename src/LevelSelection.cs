/*
 * Builds the stage grid and scrolls it. InitLevelMap clones Sample once per stage, names each
 * clone by its stage number for LevelObject to read, and lays the clones out in 3x3 pages placed
 * 10 units apart. Update eases Map toward TargetPos, which the page buttons set.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {
    public Transform Map;
    public Transform Sample;

    public int NumberOfStages;

    GameObject[] LevelObjects;
    internal Vector3 TargetPos;

    void Awake()
    {
        // Stage 1 is unlocked on the first run.
        if (PlayerPrefs.GetInt("1") < 1)
        {
            PlayerPrefs.SetInt("1", 1);
        }
    }
    public void InitLevelMap()
    {
        FindObjectOfType<AD_Controller>().hideBanner();

        Map.position = new Vector2();
        TargetPos = Map.position;
        // Clones from an earlier call are destroyed first, so repeated calls don't stack tiles.
        if (LevelObjects != null)
        {
            for (int i =0; i<LevelObjects.Length; i++)
            {
                Destroy(LevelObjects[i].gameObject);
            }
        }
        LevelObjects = new GameObject[NumberOfStages];
        for (int i = 0; i < LevelObjects.Length; i++)
        {
            LevelObjects[i] = Instantiate(Sample.gameObject);
            LevelObjects[i].transform.parent = Sample.parent;
            LevelObjects[i].transform.localScale = Sample.localScale;
            LevelObjects[i].SetActive(true);
            LevelObjects[i].name = (i + 1).ToString();
            LevelObjects[i].transform.Find("Label").GetComponent<TextMesh>().text = (i + 1).ToString();
            float X;
            // Integer division gives column i%3, row (i%9)/3 and page i/9; for i = 10, X = -1.48 +
            // 1.5 + 10 = 10.02 and Y = 1, so stage 11 sits top middle on page two.
            X = -1.48f + i % 3 * 1.5f + i / 9 * 10;
            float Y;
            Y = 1 - (i % 9) / 3 * 1f;
            LevelObjects[i].transform.position = new Vector2(X, Y);
            LevelObjects[i].GetComponent<LevelObject>().InitObject();
        }
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            gameObject.SetActive(false);
            ScreenManager.GetScreens("MenuScreen").gameObject.SetActive(true);
        }
        if (Map.position != TargetPos)
        {
            Map.position = Vector2.MoveTowards(Map.position, TargetPos, Time.deltaTime * 10);
        }
    }
}
