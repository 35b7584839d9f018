/*
 * Abstract base for skill event parameters; each subclass must supply OnEventExecute.
 */
using UnityEngine;

public abstract class SkillEventParam
{
    #region Member Variables
    int m_nSkillID;
    Entity target;
    Vector3 pos;
    #endregion

    #region Protected Functions
    public abstract void OnEventExecute();

    #endregion

} // END - class SkillEventParam
