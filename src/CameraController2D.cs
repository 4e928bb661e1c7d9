/*
 * Chooses how the camera frames the scene from the screen's height-to-width ratio, then publishes
 * the visible area's size and edge points as static values for other scripts. Awake runs
 * SetupCamera before SetupStaticVariables because the second reads the orthographic size that the
 * first sets. An orthographic camera gets one of two sizes, and may set IsPhone. A perspective
 * camera gets one of two serialized transforms. The statics are computed only while PixelWidth is
 * still zero, so later instances keep the first results.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraController2D : MonoBehaviour {

    public static float PixelWidth = 0;
    public static float PixelHeight;

    public static Vector2 Left;
    public static Vector2 Right;
    public static Vector2 Top;
    public static Vector2 Bottom;

    public static Vector2 TopLeft;
    public static Vector2 TopRight;
    public static Vector2 BottomLeft;
    public static Vector2 BottomRight;

    public static bool IsPhone;

    [Header("Phone Transform")]
    [Space(4)]
    public Vector3 CameraPosition_Phone;
    public Vector3 CameraRotation_Phone;

    [Header("Tablet Transform")]
    [Space(4)]
    public Vector3 CameraPosition_Tablet;
    public Vector3 CameraRotation_Tablet;

    [Header("Camera Setup")]
    [Space(4)]
    public int PixelsPerUnit = 100;
    public bool IsLandscape = true;

    void Awake()
    {
        SetupCamera();
        SetupStaticVariables();
    }

    #region Setup methods
    void SetupCamera()
    {

        // Threshold on height/width is 2/3 in landscape and 3/2 in portrait. A landscape 1024x768
        // screen gives 0.75, above 0.667, so it takes the tablet branch; 1920x1080 gives 0.5625
        // and takes the phone branch.
        float landscapeRatio = 0.66666666f;
        if (IsLandscape == false)
            landscapeRatio = 1.5f;

        float actualRatio = (float)Screen.height / Screen.width;

        if (GetComponent<Camera>().orthographic == true)
        {
            float orthographicSize;
            if (actualRatio > landscapeRatio) //Tablet
                orthographicSize = 7.68f;
            else
            {
                orthographicSize = 6.4f;
                // IsPhone is set to true only here; the tablet branch leaves it unchanged.
                IsPhone = true;
            }

            GetComponent<Camera>().orthographicSize = orthographicSize;
        }
        else// for 3D cameras
        {
            if (actualRatio > landscapeRatio) //Tablet
            {
                transform.localPosition = CameraPosition_Tablet;
                transform.localRotation = Quaternion.Euler(CameraRotation_Tablet);
            }
            else // Phone
            {
                transform.localPosition = CameraPosition_Phone;
                transform.localRotation = Quaternion.Euler(CameraRotation_Phone);
            }

        }

    }

    void SetupStaticVariables()
    {
        // With orthographicSize 6.4 and 100 pixels per unit, PixelHeight is 1280. On a 1920x1080
        // screen PixelWidth is 1920*6.4*100*2/1080 ≈ 2275.6. The edges then sit at half those
        // sizes in world units: Right.x ≈ 11.38 and Top.y = 6.4.
        if (PixelWidth == 0 && GetComponent<Camera>().orthographic == true)
        {
            // Calcular a altura e largura em pixel da camera
            PixelWidth = (Screen.width * GetComponent<Camera>().orthographicSize * PixelsPerUnit * 2) / Screen.height;
            PixelHeight = GetComponent<Camera>().orthographicSize * PixelsPerUnit * 2;

            // Calcular os pontos nas bordas 
            Left = new Vector2(-(PixelWidth / PixelsPerUnit / 2), 0);
            Right = new Vector2(PixelWidth / PixelsPerUnit / 2, 0);
            Top = new Vector2(0, PixelHeight / PixelsPerUnit / 2);
            Bottom = new Vector2(0, -(PixelHeight / PixelsPerUnit / 2));

            //  Calcular os pontos nos cantos
            TopLeft = Left + Top;
            TopRight = Right + Top;
            BottomLeft = Left + Bottom;
            BottomRight = Right + Bottom;

        }
    }
    #endregion
}
