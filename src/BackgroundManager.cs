/*
 * Lays out two vertical strips of background pieces, a back layer and a front layer, and moves
 * pieces downward as the camera goes down. Start adds the pieces already in the scene as the first
 * entry of each list. NextLevel creates the extra copies on its first call and re-stacks every
 * piece relative to the camera's bottom edge on later calls. Update treats the last list entry as
 * the lowest piece and moves the first entry to just below it. refreshTimes is static, so it
 * persists across instances until OnDestroy resets it.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackgroundManager : MonoBehaviour {
    public static BackgroundManager singleTon;
    public Transform backPrefab;
    public List<Transform> backPrefabList = new List<Transform>();
    public float backPrefabOffset;
    public Transform frontPrefab;
    public List<Transform> frontPrefabList = new List<Transform>();
    public float frontPrefabOffset;
    public Transform cameraTF;


    /// <summary>
    /// Counts NextLevel calls; zero means the copies have not been created yet.
    /// </summary>
    public static int refreshTimes = 0;
    void Awake() {
    }

    void OnDestroy() {
        refreshTimes = 0;
        singleTon = null;
    }

    void Start() {
        // The singleton is assigned in Start, not Awake, so other objects' Awake cannot reach it
        // yet.
        singleTon = this;
        backPrefabList.Add(backPrefab);
        frontPrefabList.Add(frontPrefab);
    }

    public void NextLevel() {
        if (refreshTimes == 0) {
            // First call: the copies go straight down from the prefab, one offset apart. With
            // backPrefabOffset 10 the copies sit at 10, 20 … 80 below it, giving 9 back pieces and
            // 21 front pieces in total, ordered top to bottom.
            for (int i = 0; i < 8; i++) {
                Transform trs = Instantiate(backPrefab);
                trs.position = backPrefab.position + Vector3.down * backPrefabOffset * (i + 1);
                backPrefabList.Add(trs);
            }
            for (int i = 0; i < 20; i++) {
                Transform trs = Instantiate(frontPrefab);
                trs.position = frontPrefab.position + Vector3.down * frontPrefabOffset * (i + 1);
                frontPrefabList.Add(trs);
            }
        } else {
            // Screen point (0,0) is the bottom-left corner, so y is the world height of the
            // camera's bottom edge.
            Vector3 cameraBottomWorldPoint = cameraTF.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0, 0, 0));
            // The origin is half a piece below the bottom edge, so piece 0 is centred half an
            // offset above that edge and each later piece sits one offset higher.
            Vector3 frontOPoint = new Vector3(frontPrefab.position.x, cameraBottomWorldPoint.y - frontPrefabOffset / 2, frontPrefab.position.z);
            Debug.Log("left-bottom world Point = " + cameraBottomWorldPoint + "/frontOPoint = " + frontOPoint);
            for (int i = 0; i < frontPrefabList.Count; i++) {
                frontPrefabList[i].position = frontOPoint + Vector3.up * frontPrefabOffset * (i + 1);
            }

            Vector3 backOPoint = new Vector3(backPrefab.position.x, cameraBottomWorldPoint.y - backPrefabOffset / 2, backPrefab.position.z);
            for (int i = 0; i < backPrefabList.Count; i++) {
                backPrefabList[i].position = backOPoint + Vector3.up * backPrefabOffset * (i + 1);
            }
        }

        refreshTimes++;
    }

    void Update() {
        // Repeats while the last piece is less than 15 units below the camera (or above it). Each
        // pass lowers the last piece by one offset, so backPrefabOffset must be positive for the
        // loop to finish.
        while (cameraTF.position.y - backPrefabList[backPrefabList.Count - 1].position.y < 15) {
            backPrefabList[0].position = backPrefabList[backPrefabList.Count - 1].position + Vector3.down * backPrefabOffset;
            backPrefabList.Add(backPrefabList[0]);
            backPrefabList.RemoveAt(0);
        }

        while (cameraTF.position.y - frontPrefabList[frontPrefabList.Count - 1].position.y < 15) {
            frontPrefabList[0].position = frontPrefabList[frontPrefabList.Count - 1].position + Vector3.down * frontPrefabOffset;
            frontPrefabList.Add(frontPrefabList[0]);
            frontPrefabList.RemoveAt(0);
        }
    }
}
