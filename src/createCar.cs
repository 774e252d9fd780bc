/*
 * Builds the car for each round. begin loads car/car-N from Resources, choosing a random number
 * from 1 to carCount when N exceeds carCount, and specialCar loads car/carSpecial. Both replace
 * the previous car under carPoint and scale it by carScale. carCheck gives each active
 * "objPoint"-tagged object its own mesh copy and a ModelMeshEditor, which it adds to
 * gameManage.mme. After 1.5 seconds it hands the car's upPoint height to gameManage as downPosY
 * and calls createCarOver.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class createCar : SingletonMonoBehavior<createCar>
{
    public Transform carPoint;

    private Mesh obj;
    GameObject carTemp;

    [HideInInspector]
    public int carCount;
    float carScale = 0.68f;
    public void begin(int level)
    {
        if (carTemp)
        {
            // DestroyImmediate removes the old car before carCheck searches by tag, so the old
            // car's objPoint objects are not found again. A deferred Destroy would leave them in
            // place until the end of the frame.
            DestroyImmediate(carTemp);
        }
        int carTempNum = level;
        if (carTempNum > carCount)
        {
            carTempNum = UnityEngine.Random.Range(1,carCount+1);
        }
        carTemp = Instantiate(Resources.Load("car/car-" + carTempNum) as GameObject,carPoint.position,carPoint.rotation);
        carCheck();
    }

    private void carCheck()
    {
        carTemp.transform.SetParent(carPoint.transform);
        carTemp.transform.localScale = new Vector3(carScale, carScale, carScale);       
        GameObject[] obj = GameObject.FindGameObjectsWithTag("objPoint");
        foreach(GameObject a in obj)
        {
            newMesh(a);
        }      
        
        StartCoroutine(waitdownPosY());
    }

    IEnumerator waitdownPosY()
    {
        yield return new WaitForSeconds(1.5f);
        gameManage.Instance.downPosY = carTemp.transform.Find("upPoint").position.y;
        gameManage.Instance.createCarOver();
    }
    
    public void newMesh(GameObject objPoint)
    {
        objPoint.AddComponent<ModelMeshEditor>();
        // obj holds the shared source mesh just long enough for CreateMesh to copy its vertices,
        // uv and triangles into a new mesh. Edits through this MeshFilter then change that copy,
        // not the shared asset.
        obj = objPoint.GetComponent<MeshFilter>().sharedMesh;
        objPoint.GetComponent<MeshFilter>().mesh = CreateMesh();
        objPoint.GetComponent<ModelMeshEditor>().begin();
        gameManage.Instance.mme.Add(objPoint.GetComponent<ModelMeshEditor>());
    }
    private Mesh CreateMesh()
    {
        Mesh mesh = new Mesh();
        mesh.name = "newMesh";
        mesh.vertices = obj.vertices;
        mesh.uv = obj.uv;
        mesh.triangles = obj.triangles;
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
        return mesh;
    }

    public void specialCar()
    {
        if (carTemp)
        {
            DestroyImmediate(carTemp);
        }
        carTemp = Instantiate(Resources.Load("car/carSpecial") as GameObject, carPoint.position, carPoint.rotation);
        carCheck();
    }
}
