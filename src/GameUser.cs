/*
 * Plain holder for two public strings, uId and uName, with no behavior.
 */
using UnityEngine;

public class GameUser  {

    public string uId;
    public string uName;
}
