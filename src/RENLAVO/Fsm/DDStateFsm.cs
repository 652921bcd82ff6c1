/*
 * Lets one state of a parent machine run its own child machine. It is a DDState to the parent, but
 * its IDDFsm members pass through to a DDChildFsm given at construction. The constructor points
 * the child's pStateFsm back to this object. EnterState returns false, so the parent's
 * SetNextState at once calls UpdateState, which runs one child UpdateFsm. The child's finished
 * result then becomes this state's result in the parent. Child states are added to the child
 * machine, which is itself of type CFSM. Their pParentFsm is therefore the child FSM, not this
 * object.
 */
using System;

namespace RENLAVO
{
    /// <summary>
    /// 状态作为状态机
    /// </summary>
    /// <typeparam name="PSTATE"></typeparam>
    /// <typeparam name="PFSM"></typeparam>
    /// <typeparam name="STATEFSM">状态自己本身的类型</typeparam>
    /// <typeparam name="CSTATE">子状态的类型</typeparam>
    /// <typeparam name="CFSM">子状态自己本身的类型</typeparam>
    public class DDStateFsm<PSTATE, PFSM, STATEFSM, CSTATE, CFSM> :
            DDState<PSTATE, PFSM>, IDDFsm<CSTATE, CFSM>
        where PSTATE : struct, IComparable
        where PFSM : class, IDDFsm<PSTATE, PFSM>
        where STATEFSM : DDStateFsm<PSTATE, PFSM, STATEFSM, CSTATE, CFSM>
        where CSTATE : struct, IComparable
        where CFSM : DDChildFsm<STATEFSM, CSTATE, CFSM>
    {
        private CFSM mChildFsm;

        public DDStateFsm(PSTATE aState, CFSM aChildFsm) : base(aState)
        {
            mChildFsm = aChildFsm;
            // Null if this instance is not of type STATEFSM.
            mChildFsm.pStateFsm = this as STATEFSM;
        }

        public CFSM __pRealFsm { get; set; }

        #region property 属性
        public CSTATE pKey
        {
            get
            {
                // Requires the child machine to have entered a state.
                return pCurrentState.pStateKey;
            }

            set
            {
                this.SetNextState(value);
            }
        }
        #endregion

        /// <summary>
        /// Returns this object viewed only as the parent's state.
        /// </summary>
        public DDState<PSTATE, PFSM> AsState()
        {
            return this;
        }

        /// <summary>
        /// Returns this object viewed only as the child machine interface.
        /// </summary>
        public IDDFsm<CSTATE, CFSM> AsFsm()
        {
            return this;
        }

        // 继承自 State

        /// <summary>
        /// 状态机作为状态时, 进入状态 为false
        /// </summary>
        /// <param name="previous"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public override bool EnterState(DDState<PSTATE, PFSM> previous, params object[] data)
        {
            // Always false, so the parent updates this state straight after entry.
            return false;
        }

        public override void ExitState(DDState<PSTATE, PFSM> next)
        {

        }

        public override bool UpdateState()
        {
            // Each parent tick becomes one child tick; true means the child's current state has
            // finished.
            return this.UpdateFsm();
        }

        // 继承自IFsm

        public bool UpdateFsm()
        {
            return mChildFsm.UpdateFsm();
        }

        // show as child fsm
        
        public DDState<CSTATE, CFSM> pCurrentState
        {
            get
            {
                return this.mChildFsm.pCurrentState;
            }
        }

        public DDState<CSTATE, CFSM> GetState(CSTATE state)
        {
            return mChildFsm.GetState(state);
        }

        public virtual CSTATE pDefaultKey
        {
            get
            {
                return mChildFsm.pDefaultKey;
            }

            set
            {
                mChildFsm.pDefaultKey = value;

                // Retries the transition only if the child setter's own first-default transition
                // entered nothing.
                if ( mChildFsm.pCurrentState == null)
                {
                    //如果还没有初始设置过值, 就用当前过渡进来
                    mChildFsm.SetNextState(value);
                }
            }
        }

        public virtual void SetNextState(CSTATE aKey, params object[] aData)
        {
            mChildFsm.SetNextState(aKey, aData);
        }

        public virtual void AddState(DDState<CSTATE, CFSM> aState)
        {
            // The child FSM is of type CFSM, so DDFsm.AddState sets the state's pParentFsm to the
            // child FSM.
            mChildFsm.AddState(aState);
        }

        public virtual void AddEmptyState(CSTATE aState)
        {
            mChildFsm.AddEmptyState(aState);
        }

    }
}
