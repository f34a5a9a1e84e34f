using UnityEngine;

public class adjustValue : MonoBehaviour
{
    #region Exe(adj)
    public static float _adj_sideSlide = 1800f;
    public static float _adj_acceleration = 1.000f;
    public static float _adj_cornering = 9.600f;
    public static float _adj_bstDecay = 0.001f;
    public static float _adj_bstForce = 6.000f;
    public static float _adj_sideBstForce = 0.350f;
    public static float _adf_brake = 58.000f;
    #endregion

}
