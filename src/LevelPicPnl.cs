/*
 * Level-select panel using only BasePanel's show, close and escape behaviour.
 */
using UnityEngine;

public class LevelPicPnl : BasePanel {

}
