using UnityEngine;

[System.Serializable]
public class TK_ItemCtl : MonoBehaviour
{
}
