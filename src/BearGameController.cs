/*
 * A GameController that also exposes a BonesPodnosController through IBonesPodnos;
 * FormerlySerializedAs keeps values that were saved under the old field name.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class BearGameController : GameController, IBonesPodnos
{
    [SerializeField] [FormerlySerializedAs("BonesPodnosController")]
    private BonesPodnosController _bonesPodnosController;

    public BonesPodnosController BonesPodnosController
    {
        get { return _bonesPodnosController; }
        set { _bonesPodnosController = value; }
    }
}
