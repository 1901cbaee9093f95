using UnityEngine;

namespace ResourceAssetLoader
{
  /// <summary>
  /// Loads assets by key from Resources and puts instances of them under a parent.
  /// </summary>
  public class Loader : MonoBehaviour
  {
    //------------------------------------------------------------------------/
    // Fields
    //------------------------------------------------------------------------/
    #region Fields

    private const string CLONE_SUFFIX = "(Clone)";

    #endregion // Fields

    //------------------------------------------------------------------------/
    // Methods
    //------------------------------------------------------------------------/
    #region Methods

    /// <summary>
    /// Instantiates the prefab found under assetKey as a child of parent, or returns null when
    /// there is none.
    /// </summary>
    /// <param name="resetTransform">put the instance at the parent's origin with unit scale</param>
    /// <param name="keepAssetName">name the instance like the asset, without "(Clone)"</param>
    /// <param name="active">active state of the instance</param>
    public GameObject LoadAndAssignAssetAsChildren(string assetKey, Transform parent, bool resetTransform, bool keepAssetName, bool active)
    {
      GameObject asset = Resources.Load<GameObject>(assetKey);
      if (asset == null)
      {
        Debug.LogError("Loader::LoadAndAssignAssetAsChildren : no asset under the key " + assetKey);
        return null;
      }

      GameObject instance = Instantiate(asset);
      instance.transform.SetParent(parent, !resetTransform);
      if (resetTransform)
      {
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localScale = Vector3.one;
      }
      if (keepAssetName)
      {
        instance.name = instance.name.Replace(CLONE_SUFFIX, string.Empty);
      }
      instance.SetActive(active);
      return instance;
    }

    #endregion // Methods
  }
}
