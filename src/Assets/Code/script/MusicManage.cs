/*
 * Subclass of SoundBase that adds nothing; all behaviour comes from the base.
 */
using UnityEngine;


public class MusicManage : SoundBase {
}
