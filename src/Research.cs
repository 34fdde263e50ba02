/*
 * A Unity component that declares no members, so attaching it adds no behaviour.
 */
using DG.Tweening;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using ReadWriteCsv;

public class Research : MonoBehaviour{

}
