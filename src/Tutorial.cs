/*
 * Walks through tutorial pages on one sprite. Each page fades in at the origin over 10 frames,
 * waits for the player, fades out and is parked at y 19.2; after the last page the object is
 * destroyed. Pages 0 to 2 move on when GV.num_moves reaches 1, 2 and 3, and later pages wait for a
 * click.
 */
using UnityEngine;
using System.Collections;

public class Tutorial : MonoBehaviour {
    public Sprite[]   pageSprite;
    private SpriteRenderer  ren;

    void Start () {
        ren = GetComponent<SpriteRenderer> ();
        // Takes one full unit of alpha away, so the sprite starts fully transparent.
        ren.color -= new Color (0.0f, 0.0f, 0.0f, 1.0f);
        StartCoroutine (anime ());
    }

    IEnumerator anime () {
        int max_page = pageSprite.Length - 1;
        int page = 0;

        while (page <= max_page) {
            // Pages 1 to 3 appear after 2 s and the other pages after 0.3 s.
            if (page == 1 || page == 2 || page == 3) {
                yield return new WaitForSeconds (2.0f);
            } else {
                yield return new WaitForSeconds (0.3f);
            }
            transform.position = new Vector3 (0.0f, 0.0f,
                    transform.position.z);
            ren.sprite = pageSprite [page]; 
            // The camera is centred again for every page.
            Camera.main.transform.position = new Vector3 (0.0f, 0.0f,
                    Camera.main.transform.position.z);
            for (int i = 0; i < 10; i++) {
                ren.color += new Color (0.0f, 0.0f, 0.0f, 0.1f);
                yield return null;
            }

            if (page == 0) {
                while (GV.num_moves < 1) {
                    yield return null;
                }
            } else if (page == 1) {
                while (GV.num_moves < 2) {
                    yield return null;
                }
            } else if (page == 2) {
                while (GV.num_moves < 3) {
                    yield return null;
                }
            } else {
                while (!Input.GetMouseButtonDown (0)) {
                    yield return null;
                }
            }

            for (int i = 0; i < 10; i++) {
                ren.color -= new Color (0.0f, 0.0f, 0.0f, 0.1f);
                yield return null;
            }
            transform.position = new Vector3 (0.0f, 19.2f,
                    transform.position.z);
            page++;
        }

        Destroy (gameObject);
    }
}
