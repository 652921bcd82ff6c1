/*
 * Makes a MonoBehaviour act as a state machine by passing every IDDFsm call to an inner DDFsm. The
 * constructor marks this component as the inner machine's real FSM, so registered states get this
 * component as their parent. Unlike DDFsm, reading pKey before any transition first enters the
 * default state.
 */
using System;
using UnityEngine;

namespace RENLAVO
{
    /// <summary>
    /// 挂在MonoBehaviour上的状态机, 内部交给DDFsm处理
    /// </summary>
    public class DDMonoBehaviourFsm<STATE, MONOFSM> : MonoBehaviour, IDDFsm<STATE, MONOFSM>
        where STATE : struct, IComparable
        where MONOFSM : MonoBehaviour, IDDFsm<STATE, MONOFSM>
    {
        public MONOFSM __pRealFsm { get; set; }

        private DDFsm<STATE, MONOFSM> mFsm = new DDFsm<STATE, MONOFSM>();

        public DDMonoBehaviourFsm()
        {
            // DDFsm<STATE, MONOFSM> is not MONOFSM, so its AddState falls back to this value for
            // pParentFsm.
            mFsm.__pRealFsm = this as MONOFSM;
        }

        #region property 属性

        public DDState<STATE, MONOFSM> pCurrentState
        {
            get
            {
                return mFsm.pCurrentState;
            }
        }

        public STATE pKey
        {
            get
            {
                // Lazily enters pDefaultKey; if that key is unregistered, no state is entered and
                // the next line throws on null.
                if (pCurrentState == null)
                {
                    //进入一个初始状态
                    this.SetNextState(pDefaultKey);
                }
                return pCurrentState.pStateKey;
            }

            set
            {
                this.SetNextState(value);
            }
        }
        #endregion

        public DDState<STATE, MONOFSM> GetState(STATE aState)
        {
            return mFsm.GetState(aState);
        }

        public STATE pDefaultKey
        {
            get
            {
                return mFsm.pDefaultKey;
            }

            set
            {
                mFsm.pDefaultKey = value;

                // The inner setter already transitions when empty, so this only acts if that
                // attempt entered nothing, and then it retries with the same key.
                if (pCurrentState == null)
                {
                    //如果还没有初始设置过值, 就用当前过渡进来
                    SetNextState(value);
                }
            }
        }

        public void SetNextState(STATE aKey, params object[] aData)
        {
            mFsm.SetNextState(aKey, aData);
        }

        public void AddState(DDState<STATE, MONOFSM> aState)
        {
            mFsm.AddState(aState);
        }

        public bool UpdateFsm()
        {
            return mFsm.UpdateFsm();
        }

        public void AddEmptyState(STATE aState)
        {
            mFsm.AddEmptyState(aState);
        }
    }
}
