/*
 * Tints descendant sprites by a weather value read from a global variable, then lines the direct
 * children up one limit-width apart. Each frame it scrolls them sideways, wraps any child that
 * passes limit back to the end of the row, and shifts each child's first child against it for
 * parallax.
 */
using System.Collections.Generic;
using AC;
using UnityEngine;

public class BollardSpawner : SpriteScroll
{
    public float MULTIPLIER = 0.3f;//パーセンテージ
    public float limit;
    private int count;
    public Color sunny;
    public Color nightRainCloudy;
    public Color evening;

    public List<Vector3> startPos;
    public List<Vector3> startPosGrChi;

    void Awake()
    {
        Weather weather = (Weather)GlobalVariables.GetIntegerValue((int)GlobalVar.g_Weather, true);

        // startPosが0にならずにずっと代入するから一つだけ消す
        // スタートポジションを取る
        foreach (Transform child in gameObject.GetComponentsInChildren<Transform>())
        {
            startPosGrChi.Add(child.localPosition);
            // The count check skips the first entry, which is this object's own transform, so only
            // descendants are tinted, and each of them needs a SpriteRenderer.
            if (startPosGrChi.Count > 1)
            {
                //ここで時間によって光の具合を決める
                
                if (weather == Weather.Evening)
                {
                    child.GetComponent<SpriteRenderer>().color = evening;
                }
                else if (weather == Weather.Night || weather == Weather.Rainy || weather == Weather.Cloudy)
                {
                    child.GetComponent<SpriteRenderer>().color = nightRainCloudy;
                }
                else
                {
                    child.GetComponent<SpriteRenderer>().color = sunny;
                }
            }
        }

        foreach (Transform child in transform)
        {
            // Removing each direct child's position and the zero vector leaves startPosGrChi
            // holding only the positions of deeper descendants.
            startPosGrChi.Remove(child.localPosition);
            startPosGrChi.Remove(new Vector3(0, 0, 0));
            startPos.Add(child.localPosition);
            count = startPos.Count;
            if (count > 1)
            {
                // Each child after the first is placed at the previous child's x minus limit, so
                // with limit -10 and the first child at x 0, the children sit at 0, 10 and 20.
                Vector3 pos = new Vector3(startPos[count - 2].x - limit, startPos[count - 2].y, startPos[count - 2].z);
                startPos[count - 1] = pos;
                child.transform.localPosition = startPos[count - 1];
            }
        }
    }
    void Update()
    {
        //Sprite子の位置の更新
        foreach (Transform child in transform)
        {
            child.transform.Translate(spriteSpeed * Time.deltaTime, 0, 0);
            
            // With limit -10 and count 3, a child reaching x -10 jumps to x 20, the far end of the
            // row.
            if (child.localPosition.x <= limit)
                child.transform.localPosition = new Vector3(-limit * (count -1), child.transform.localPosition.y, child.transform.localPosition.z);
            // The first grandchild is offset opposite the child, scaled by MULTIPLIER, so a child
            // at x 5 puts it at x -1.5; every child needs at least one child of its own.
            child.transform.GetChild(0).transform.localPosition = new Vector3(-child.localPosition.x * MULTIPLIER, child.transform.GetChild(0).transform.localPosition.y, child.transform.GetChild(0).transform.localPosition.z);
        }
    }
}
