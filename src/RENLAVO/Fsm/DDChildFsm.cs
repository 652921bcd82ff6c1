/*
 * A DDFsm that also keeps a back-reference to the state-machine-state that owns it. DDStateFsm's
 * constructor fills pStateFsm with itself, so child states can reach their owner through their
 * parent FSM.
 */
using System;
using UnityEngine;

namespace RENLAVO
{
    /// <summary>
    /// 组合模式, 状态机内套状态机
    /// </summary>
    /// <typeparam name="STATEFSM"></typeparam>
    /// <typeparam name="CSTATE">子状态机的状态类型</typeparam>
    /// <typeparam name="CFSM">子状态机</typeparam>
    public class DDChildFsm<STATEFSM, CSTATE, CFSM> : DDFsm<CSTATE, CFSM >
        where STATEFSM : class, IDDFsm<CSTATE, CFSM>
        where CSTATE : struct, IComparable
        where CFSM : DDChildFsm<STATEFSM, CSTATE, CFSM>
    {
        private STATEFSM mStateFsm;

        public STATEFSM pStateFsm {
            get {
                return mStateFsm;
            }
            set {
                mStateFsm = value;
            }
        }


    }
}
