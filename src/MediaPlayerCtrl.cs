// Stands in for the missing video-player plug-in's component; no video is played here.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
}
