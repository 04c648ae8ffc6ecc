using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Random = UnityEngine.Random;
using TMPro;

public static class IListExtensions
{
    public static void Shuffle<T>(this IList<T> ts)
    {
        int count = ts.Count;
        for (int i = 0; i < count - 1; i++)
        {
            int r = Random.Range(i, count);
            T tmp = ts[i];
            ts[i] = ts[r];
            ts[r] = tmp;
        }
    }
}


public class Utils : MonoBehaviour
{
    public static Dictionary<string, GameObject> s_ResourcePathToPrefab = new Dictionary<string, GameObject>();

    public static Dictionary<string, Queue<GameObject>> s_ResourcePathToPreloadedGameObjects = new Dictionary<string, Queue<GameObject>>();

    public static void DeselectClickedButton(GameObject button)
    {
        UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(null);
    }

    public static Transform FindClosestTransformWithTag(Transform source, string tag)
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag(tag);

        if(objs == null || objs.Length == 0)
            return null;


        GameObject close = objs[0];
        float minDist = Vector3.Distance(source.position, close.transform.position);


        for (int i = 1; i < objs.Length; i++)
        {
            GameObject o = objs[i];
            float dist = Vector3.Distance(source.position, o.transform.position);
            if (dist < minDist)
            {
                minDist = dist;
                close = o;
            }
        }

        return close.transform;
    }

    public static Vector3 AddNoiseOnAngle(float min, float max)
    {
        float angle = Random.Range(0f, Mathf.PI * 2);
        float extent = Random.Range(min, max) * Time.deltaTime;

        return new Vector3(Mathf.Cos(angle) * extent, Mathf.Sin(angle) * extent, 0);

    }

    public static void ArrayShiftLeft<T> (T[] arr, int shifts)
    {
        shifts = shifts % arr.Length;
        T[] tmp = new T[shifts];
        Array.Copy(arr, tmp, shifts);

        Array.Copy(arr, shifts, arr, 0, arr.Length-shifts);
        Array.Copy(tmp, 0, arr, arr.Length-shifts, shifts);
    }

    public static void ArrayShiftRight<T>(T[] arr, int shifts)
    {
        shifts = shifts % arr.Length;

        T[] tmp = new T[shifts];
        Array.Copy(arr, arr.Length - shifts, tmp, 0, shifts);

        Array.Copy(arr, 0, arr, shifts, arr.Length-shifts);
        Array.Copy(tmp, 0, arr, 0, shifts);
    }

    public static bool IsOdd(int value)
    {
        return value % 2 != 0;
    }

    /// <summary>
    /// Sorts hierarchy of an object by swapping child object indices.
    /// </summary>
    /// <param name="parent">The object who's child objects you want to sort.</param>
    public static void SortHeirarchy(Transform parent)
    {
        List<Transform> children = new List<Transform>();
        foreach (Transform c in parent.transform)
            children.Add(c);

        foreach (Transform child in children)
        {
            if (child.GetComponent<MeshCollider>() != null)
            {
                child.SetSiblingIndex(child.parent.childCount - 1);
            }

            if (child.childCount > 0)
            {
                SortHeirarchy(child);
            }
        }
    }

    public static ProgressBar CreateProgressBar(bool startVisible, string label, Color color, Transform parent = null)
    {
        GameObject progressBarObj = Instantiate(Resources.Load("ProgressBar/progressBar")) as GameObject;

        if(startVisible)
        {
            progressBarObj.SetActive(true);
        }
        else
        {
            progressBarObj.SetActive(false);
        }

        ProgressBar progressBar = progressBarObj.GetComponent<ProgressBar>();

        if(parent != null)
            progressBarObj.transform.parent = parent;

        progressBar.SetBarText(label);
        progressBar.SetColor(color);

        return progressBar;
    }

    /// <summary>
    /// Creates an instance of an object from Resources.
    /// </summary>
    /// <param name="path">The path in the Resources folder to the object.</param>
    /// <param name="name">The name of the object to be instantiated.</param>
    public static GameObject CreateObjectFromResources(string path, string name, Transform parent = null)
    {
        GameObject o;

        if (s_ResourcePathToPrefab.ContainsKey(path))
        {
            if(s_ResourcePathToPrefab[path] != null)
            {
                o = Instantiate(s_ResourcePathToPrefab[path]);
                o.name = name;
                o.transform.parent = parent;
                return o;
            }
            else
            {
                s_ResourcePathToPrefab.Remove(path);
                return CreateObjectFromResources(path, name, parent);
            }
        }
        else
        {
            if(Resources.Load(path) == null)
                throw new NullReferenceException("No game object found at Resources path " + path);

            GameObject prefab = Resources.Load(path) as GameObject;
            s_ResourcePathToPrefab.Add(path, prefab);

            GameObject go = Instantiate(prefab);
            go.name = name;
            go.transform.parent = parent;

            return go;
        }

    }

    public static void PreloadFromResources(string path, int count=1)
    {
        GameObject instance;

        if (s_ResourcePathToPrefab.ContainsKey(path))
        {
            if (s_ResourcePathToPrefab[path] != null)
            {
                instance = Instantiate(s_ResourcePathToPrefab[path]);
            }
            else
            {
                s_ResourcePathToPrefab.Remove(path);
                PreloadFromResources(path, count);
                return;
            }
        }
        else
        {
            if (Resources.Load(path) == null)
                throw new NullReferenceException("No game object found at Resources path " + path);

            GameObject prefab = Resources.Load(path) as GameObject;
            s_ResourcePathToPrefab.Add(path, prefab);

            instance = Instantiate(prefab);
        }

        if (!s_ResourcePathToPreloadedGameObjects.ContainsKey(path))
        {
            s_ResourcePathToPreloadedGameObjects.Add(path, new Queue<GameObject>());
        }

        instance.SetActive(false);

        for (int i = 0; i < count; i++)
        {
            GameObject copy = Instantiate(instance, null);
            s_ResourcePathToPreloadedGameObjects[path].Enqueue(copy);
        }

        Destroy(instance);



    }


    public static void ClearPreloadedObjectsFromResources()
    {
        foreach(var key in s_ResourcePathToPreloadedGameObjects)
        {
            while(key.Value.Count > 0)
            {
                GameObject go = key.Value.Dequeue();

                if(go != null)
                    Destroy(go);
            }
        }
    }




    public static GameObject InstantiateUI(GameObject obj, string name, Transform parent = null)
    {
        GameObject go = Instantiate(obj) as GameObject;
        go.name = name;

        if(parent != null)
        {
            go.transform.parent = parent;
        }
        else
        {
            go.transform.parent = GameManager.Instance.p_GameUIRoot.transform;
        }

        go.layer = go.transform.parent.gameObject.layer;
        go.transform.localPosition = Vector3.zero;

        return go;

    }

    public static int GetRandomSignInt()
    {
        return UnityEngine.Random.value < 0.5f ? 1 : -1;
    }


    public static int GetRandomSignInt(int seed)
    {
        return new System.Random(seed).NextDouble() < 0.5f? 1 : -1;
    }

    public static float ScaleFloatToRange(float value, float min, float max)
    {
        return ((1 / (max - min)) * (value - min));
    }

    public static void DrawRect(Vector3 c, Quaternion rot, Vector2 extents, Color color)
    {
         Vector3 a = c + rot * new Vector3(extents.x, 0, extents.y);
         Vector3 b = c + rot * new Vector3(extents.x, 0, -extents.y);
         Vector3 e = c + rot * new Vector3(-extents.x, 0, -extents.y);
         Vector3 f = c + rot * new Vector3(-extents.x, 0, extents.y);

         Debug.DrawLine(a, b, color);
         Debug.DrawLine(b, e, color);
         Debug.DrawLine(e, f, color);
         Debug.DrawLine(f, a, color);
    }

    public static void DrawCircle(Vector3 center, float radius)
    {
        const int segments = 36;
        Vector3 forward = Vector3.forward;

        Debug.DrawRay(center, forward * radius, Color.cyan, Mathf.Infinity);

        Quaternion direction = Quaternion.Euler(0.0f, 360.0f / segments, 0.0f);
        for (int i = 0; i < segments; i++)
        {
            Vector3 next = direction * forward;
            Debug.DrawRay(center + (forward * radius), (next - forward) * radius, Color.cyan, Mathf.Infinity);
            forward = next;
        }

    }

    public static void DrawArrowRay(Vector3 pos, Vector3 direction, float arrowHeadLength = 0.25f, float arrowHeadAngle = 20.0f)
    {
        Debug.DrawRay(pos, direction);

        direction = direction.normalized;
        Vector3 right = Quaternion.LookRotation(direction) * Quaternion.Euler(0, 180 + arrowHeadAngle, 0) * new Vector3(0, 0, 1);
        Vector3 left = Quaternion.LookRotation(direction) * Quaternion.Euler(0, 180 - arrowHeadAngle, 0) * new Vector3(0, 0, 1);

        Debug.DrawRay(pos + direction, right * arrowHeadLength);
        Debug.DrawRay(pos + direction, left * arrowHeadLength);

    }

    public static void DrawArrowLine(Vector3 pos, Vector3 endPos, float arrowHeadLength = 0.25f, float arrowHeadAngle = 20.0f)
    {
        Vector3 direction = endPos - pos;
        Debug.DrawRay(pos, direction);

        direction = direction.normalized;
        Vector3 right = Quaternion.LookRotation(direction) * Quaternion.Euler(0, 180 + arrowHeadAngle, 0) * new Vector3(0, 0, 1);
        Vector3 left = Quaternion.LookRotation(direction) * Quaternion.Euler(0, 180 - arrowHeadAngle, 0) * new Vector3(0, 0, 1);

        Debug.DrawRay(endPos, right * arrowHeadLength);
        Debug.DrawRay(endPos, left * arrowHeadLength);

    }

    public static string IntArrayToString(int[] array)
    {
        string str = "|";
        for (int i = 0; i < array.Length; i++)
        {
            if (i > 0)
            {
                str += ",";
            }

            str += "" + array[i];
        }

        return str;

    }

    public static int[] StringToIntArray(string s)
    {
        if (s != null)
        {
            s = s.Trim();
            s = s.TrimStart('|');
            s = s.TrimEnd();

            if (s.Contains("|"))
            {
                Debug.LogError("Too many delimiters in string " + s);
                return null;
            }

            if (s.Length > 0)
            {
                string[] split = s.Split(',');
                int[] result = new int[split.Length];
                for (int i = 0; i < split.Length; i++)
                {
                    try
                    {
                        result[i] = Int32.Parse(split[i]);
                    }
                    catch (FormatException e)
                    {
                        Debug.LogError("Error converting String " + s + " to int[]\nError: " + e);
                        return new int[0];
                    }
                }

                return result;
            }

            return new int[0];

        }

        return null;
    }



    public static Vector3 CalculateForceToPosition(Vector3 origin, Vector3 target, float timeToTarget)
    {
        return (target - origin) * 1 / timeToTarget;
    }

    public static void EaseCam(ref Camera origCam, Camera targetCam, float easeSpeed)
    {
        if (!Mathf.Approximately(origCam.depth, targetCam.depth))
        {
            origCam.depth = targetCam.depth;
        }

        if (!Mathf.Approximately(origCam.nearClipPlane, targetCam.nearClipPlane))
        {
            origCam.nearClipPlane = Mathf.Lerp(origCam.nearClipPlane, targetCam.nearClipPlane, easeSpeed);
        }

        if (!Mathf.Approximately(origCam.backgroundColor.r, targetCam.backgroundColor.r))
        {
            origCam.backgroundColor = targetCam.backgroundColor;
        }

        if (!Mathf.Approximately(origCam.transform.position.x, targetCam.transform.position.x) ||
            !Mathf.Approximately(origCam.transform.position.y, targetCam.transform.position.y) ||
            !Mathf.Approximately(origCam.transform.position.z, targetCam.transform.position.z))
        {
            origCam.transform.position = Vector3.Lerp(origCam.transform.position, targetCam.transform.position, easeSpeed);
        }

        if (!Mathf.Approximately(origCam.transform.up.x, targetCam.transform.up.x) ||
            !Mathf.Approximately(origCam.transform.up.y, targetCam.transform.up.y) ||
            !Mathf.Approximately(origCam.transform.up.z, targetCam.transform.up.z))
        {
            origCam.transform.rotation = Quaternion.Slerp(origCam.transform.rotation, targetCam.transform.rotation, easeSpeed);
        }

        if (!Mathf.Approximately(targetCam.nearClipPlane, origCam.nearClipPlane))
        {
            origCam.nearClipPlane = Mathf.Lerp(origCam.nearClipPlane, targetCam.nearClipPlane, easeSpeed);
        }

    }

    public static void DrawFrustum(Camera cam)
    {
        Vector3[] ftl = new Vector3[4];
        Vector3[] fbl = new Vector3[4];
        Vector3[] ncf = new Vector3[4];
        Vector3[] fcf = new Vector3[4];

        ncf[0] = new Vector3(0, 0, cam.nearClipPlane);
        ncf[1] = new Vector3(0, Screen.height, cam.nearClipPlane);
        ncf[2] = new Vector3(Screen.width, Screen.height, cam.nearClipPlane);
        ncf[3] = new Vector3(Screen.width, 0, cam.nearClipPlane);

        fcf[0] = new Vector3(0, 0, cam.farClipPlane);
        fcf[1] = new Vector3(0, Screen.height, cam.farClipPlane);
        fcf[2] = new Vector3(Screen.width, Screen.height, cam.farClipPlane);
        fcf[3] = new Vector3(Screen.width, 0, cam.farClipPlane);

        ncf[0] = cam.ScreenToWorldPoint(ncf[0]);
        ncf[1] = cam.ScreenToWorldPoint(ncf[1]);
        ncf[2] = cam.ScreenToWorldPoint(ncf[2]);
        ncf[3] = cam.ScreenToWorldPoint(ncf[3]);

        fcf[0] = cam.ScreenToWorldPoint(fcf[0]);
        fcf[1] = cam.ScreenToWorldPoint(fcf[1]);
        fcf[2] = cam.ScreenToWorldPoint(fcf[2]);
        fcf[3] = cam.ScreenToWorldPoint(fcf[3]);


        Array.Copy(fcf, ftl, 4);
        Array.Copy(fcf, fbl, 4);
        for (int i = 0; i < 4; i++)
        {
            Vector3 dir = (fcf[i] - ncf[i]).normalized;
            float dist = Mathf.Clamp(0, 10, cam.farClipPlane - cam.nearClipPlane);

            ftl[i] = ncf[i] + (Vector3.up * dist * Mathf.Tan(cam.fieldOfView * Mathf.Deg2Rad * 0.5f));
            fbl[i] = ncf[i] + (Vector3.down * dist * Mathf.Tan(cam.fieldOfView * Mathf.Deg2Rad * 0.5f));


        }

        ftl[0] = Vector3.Lerp(ftl[0], ftl[1], 0.5f);
        ftl[1] = Vector3.Lerp(ftl[1], ftl[2], 0.5f);
        ftl[2] = Vector3.Lerp(ftl[2], ftl[3], 0.5f);
        ftl[3] = Vector3.Lerp(ftl[3], ftl[0], 0.5f);

        fbl[0] = Vector3.Lerp(fbl[0], fbl[1], 0.5f);
        fbl[1] = Vector3.Lerp(fbl[1], fbl[2], 0.5f);
        fbl[2] = Vector3.Lerp(fbl[2], fbl[3], 0.5f);
        fbl[3] = Vector3.Lerp(fbl[3], fbl[0], 0.5f);



        // Rect on near clip

        Debug.DrawLine(ncf[0], ncf[1], Color.green);
        Debug.DrawLine(ncf[1], ncf[2], Color.green);
        Debug.DrawLine(ncf[2], ncf[3], Color.green);
        Debug.DrawLine(ncf[3], ncf[0], Color.green);

        // Lines

        Debug.DrawLine(ncf[0], fcf[0], Color.green);
        Debug.DrawLine(ncf[1], fcf[1], Color.green);
        Debug.DrawLine(ncf[2], fcf[2], Color.green);
        Debug.DrawLine(ncf[3], fcf[3], Color.green);

        //top rect
        Debug.DrawLine(ftl[0], ftl[1], Color.green);
        Debug.DrawLine(ftl[1], ftl[2], Color.green);
        Debug.DrawLine(ftl[2], ftl[3], Color.green);
        Debug.DrawLine(ftl[3], ftl[0], Color.green);

        // Bottom rect
        Debug.DrawLine(fbl[0], fbl[1], Color.green);
        Debug.DrawLine(fbl[1], fbl[2], Color.green);
        Debug.DrawLine(fbl[2], fbl[3], Color.green);
        Debug.DrawLine(fbl[3], fbl[0], Color.green);

        // Ending tiangle pyramid shit
        Debug.DrawLine(fcf[0], ftl[0], Color.green);
        Debug.DrawLine(fcf[1], ftl[1], Color.green);
        Debug.DrawLine(fcf[2], ftl[2], Color.green);
        Debug.DrawLine(fcf[3], ftl[3], Color.green);

        // Ending rect
        Debug.DrawLine(fcf[0], fcf[1], Color.green);
        Debug.DrawLine(fcf[1], fcf[2], Color.green);
        Debug.DrawLine(fcf[2], fcf[3], Color.green);
        Debug.DrawLine(fcf[3], fcf[0], Color.green);

    }

    public static Vector3 Plane3Intersect(Plane p1, Plane p2, Plane p3)
    { //get the intersection point of 3 planes
        return (-p1.distance * Vector3.Cross(p2.normal, p3.normal) +
                -p2.distance * Vector3.Cross(p3.normal, p1.normal) +
                -p3.distance * Vector3.Cross(p1.normal, p2.normal)) /
            (Vector3.Dot(p1.normal, Vector3.Cross(p2.normal, p3.normal)));
    }

    /// <summary>
    /// Returns an offset to a point defined by a sin wave on the Y.
    /// </summary>
    /// <param name="origin">The base position.</param>
    /// <param name="direction">The direction the positions should point towards.</param>
    /// <param name="dist">The distance that this function is progressing toward.</param>
    /// <param name="omega">How often the soundwave changes direction.</param>
    /// <param name="amount">Scales the size of the sin wave.</param>
    /// <param name="seed">Randomizes the direction of the sin wave.</param>
    public static Vector3 GetSineOffsetPosition(Vector3 origin, Vector3 direction, float dist, float omega, float amount = 1.0f, float seed = 0f)
    {
        return origin + direction + (direction * (Mathf.Sin((dist * omega) + (seed * 2.0f)) * amount * seed));
    }

    /// <summary>
    /// Returns a sine value.
    /// </summary>
    /// <param name="omega">How often the sine wave changes direction.</param>
    /// <param name="clamped">Should the result be between 0f and 1f. Default is true.</param>
    /// <param name="amount">Scales the size of the sin wave.</param>
    /// <param name="seed">Randomizes the direction of the sin wave.</param>
    public static float GetSineValue(float omega, bool clamped, float amount = 1f, float seed = 0f)
    {
        return clamped ?
            ((1f + (Mathf.Sin(((Time.time * omega) + (seed * 2.0f))) * amount)) * seed) / 2 :
            (Mathf.Sin(((Time.time * omega) + (seed * 2.0f))) * amount) * seed * 0.5f;
    }

    public static Vector3 GetShakeOffsetPosition(Vector3 origin, float dist, float omega, float amount=1.0f, float seed = 0f)
    {


        Vector3 directionToCamera = GameManager.Instance.p_CameraTransform.position - origin;
        float dir = GameManager.Instance.p_CameraTransform.InverseTransformPoint(origin).x < 0 ? -1 : 1;

        Vector3 directionOffset = Vector3.Cross(directionToCamera.normalized, Vector3.up) * dir;

        Vector3 noiseVector = Vector3.Lerp(GetPerlinNoiseVector3Abs(Time.time * omega, seed), directionOffset + GetPerlinNoiseVector3(Time.time * omega, seed), 0.5f);
        noiseVector -= new Vector3(0.5f, 0.5f, 0.5f);
        noiseVector *= dist;


        return origin + noiseVector;
    }

    public static Vector3 GetPerlinNoiseVector3(float time, float seed)
    {
        Vector3 vector = new Vector3(
            Mathf.PerlinNoise(time / PerlinNoise.G, seed),
            Mathf.PerlinNoise(time / PerlinNoise.A, seed),
            Mathf.PerlinNoise(time / PerlinNoise.BB, seed)
        );
        vector *= PerlinNoise.AMPLIFIER;

        return vector;
    }
    public static Vector3 GetPerlinNoiseVector3Abs(float time, float seed)
    {
        Vector3 vector = new Vector3(
            Mathf.PerlinNoise(time / PerlinNoise.GA, seed),
            Mathf.PerlinNoise(time / PerlinNoise.P, seed),
            Mathf.PerlinNoise(time / PerlinNoise.QQ, seed)
        );
        vector *= PerlinNoise.AMPLIFIER;


        return vector;
    }

    public static float GetRendererSizeByTransform(Transform t)
    {
        Renderer r = t.GetComponentInChildren<Renderer>();
        if (r != null)
        {
            Vector3 max = r.bounds.max;
            Vector3 min = r.bounds.min;

            float ax = Vector3.Distance(new Vector3(max.x, 0, 0), new Vector3(min.x, 0, 0)); 
            float ay = Vector3.Distance(new Vector3(0, max.y, 0), new Vector3(0, min.y, 0));
            float az = Vector3.Distance(new Vector3(0, 0, max.z), new Vector3(0, 0, min.z));

            return Mathf.Max(ax, ay, az);
        }

        MeshFilter m = t.GetComponent<MeshFilter>();

        if (m != null)
        {
            Debug.LogErrorFormat("Object {0} using deprecated checking method...", t.name);
            return t.GetComponent<MeshFilter>().sharedMesh.bounds.size.magnitude;
        }
            
        
        Debug.LogErrorFormat("Object {0} has no renderer", t.name);

        return 0;
    }

    public static void DrawText (GUISkin guiSkin, string text, Vector3 position, Color? color = null, int fontSize = 0, float yOffset = 0)
    {
        #if UNITY_EDITOR
        var prevSkin = GUI.skin;
                   
        GUI.skin = guiSkin;

        var view = UnityEditor.SceneView.currentDrawingSceneView;
        Vector3 screenPoint = view.camera.WorldToScreenPoint(position + new Vector3(0, yOffset, 0));
        
        if (screenPoint.y < 0 || screenPoint.y > Screen.height || screenPoint.x < 0 || screenPoint.x > Screen.width || screenPoint.z < 0)
        {
            GUI.skin = prevSkin;
            return;
        }
        
        GUI.Label(new Rect(screenPoint.x - (text.Length), -screenPoint.y + view.position.height + 4, text.Length*2 , 20), text);
        
        GUI.skin = prevSkin;
        
        #endif
    }

    public static string FloatToTime(float toConvert, string format)
    {
        switch(format) {
            //Minutes:Seconds:Centiseconds && Minutes:Seconds:Milliseconds
            case "m:ss:ff":
                return String.Format("{0:0}:{1:00}:{2:00}", Mathf.Floor(toConvert / 60), Mathf.Floor(toConvert) % 60, Mathf.Floor((toConvert * 100) % 100)); 
            //Seconds.Centiseconds
            case "ss.ff":
                return string.Format("{0:00}.{1:00}", Mathf.Floor(toConvert) % 60, Mathf.Floor((toConvert * 100) % 100));
            default:
                return String.Format("{0:00}:{1:00}", Mathf.Floor(toConvert / 60), Mathf.Floor(toConvert) % 60);
        }
    }

    //Convert Unit Functions (Insert Joke About How Unit Conversion Functions Are Always Functioning Properly)
    public static long ConvertCentisecondsToMilliseconds(long centiseconds) {
        return (long)(centiseconds * 10);
    }

    public static long ConvertMillisecondsToCentiseconds(long milliseconds) {
        return (long)(milliseconds / 10);
    }

    public static long ConvertMillisecondsToMicroseconds(long milliseconds) {
        return (long)(milliseconds * 1000);
    }

    //Longs to floats
    public static float ConvertMicrosecondsToSeconds_Float(long microseconds) {
        return (microseconds / 1000000f);
    }
    public static float ConvertMillisecondsToSeconds_Float(long milliseconds) {
        return milliseconds / 1000f;
    }
    public static float ConvertCentisecondsToSeconds_Float(long centiseconds) {
        return centiseconds / 100f;
    }
    

    public static long ConvertCentisecondsToMicroseconds(long centiseconds) {
        return (long)(centiseconds * 10000);
    }
    public static long ConvertSeconds_FloatToMicroseconds(float seconds) {
        return (long)(seconds * 1000000f);
    }
    public static long ConvertSeconds_FloatToMilliseconds(float seconds) {
        return (long)(seconds * 1000);
    }
    public static long ConvertSeconds_FloatToCentiseconds(float seconds) {
        return (long)(seconds * 100);
    }
    public static long ConvertSecondsToMicroseconds(long seconds) {
        return (long)(seconds * 1000000);
    }
    public static long ConvertSecondsToMilliseconds(long seconds) {
        return (long)(seconds * 1000);
    }

    public static long ConvertMicrosecondsToCentiseconds(long microseconds) {
        return (long)(microseconds / 10000);
    }
    public static long ConvertMicrosecondsToMilliseconds(long microseconds) {
        return (long)(microseconds / 1000);
    }


    //Convert To Strings
    public static string LongToTime(long toConvertInMicroseconds, string format) {
        return String.Format("{0:0}:{1:00}:{2:00}", Math.Floor((toConvertInMicroseconds * 0.000001) / 60), Mathf.Floor((float)((toConvertInMicroseconds*0.000001))) % 60, Mathf.Floor((float)((toConvertInMicroseconds * 0.0001)) % 100)); 

    }

}
