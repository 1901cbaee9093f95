#if UNITY_5_3_0 || UNITY_5_3_1 || UNITY_5_3_2 || UNITY_5_3_3
using UnityEngine;
using UnityEngine.UI;
#endif
