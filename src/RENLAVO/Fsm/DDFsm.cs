/*
 * Runs a keyed set of DDState objects as a state machine. States are registered by key, and
 * SetNextState exits the current state and enters the new one. Unless EnterState reports the new
 * state finished, it runs UpdateState at once in the same call. A switch counter lets SetNextState
 * notice when EnterState or UpdateState started another transition, so it stops touching the stale
 * state. UpdateFsm is meant to be called each frame and ticks the current state's frame count and
 * time until the state is finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RENLAVO
{
    //--------------------
    //没有使用类继承方式  
    //采用代理模式
    public interface IDDFsm<STATE, FSM>
        where STATE : struct, IComparable
        where FSM : class, IDDFsm<STATE, FSM>
    {
        DDState<STATE, FSM> pCurrentState { get; }

        STATE pKey { get; set; }

        DDState<STATE, FSM> GetState(STATE aState);

        STATE pDefaultKey { get; set; }

        void SetNextState(STATE aKey, params object[] aData);

        void AddState(DDState<STATE, FSM> aState);

        bool UpdateFsm();

        void AddEmptyState(STATE aState);
    }

    //---

    public class DDFsm<STATE, FSM> : IDDFsm<STATE, FSM>
        where STATE : struct, IComparable
        where FSM : class, IDDFsm<STATE, FSM>
    {
        /// <summary>
        /// Used as the states' parent when this DDFsm is not itself of type FSM, as when
        /// DDMonoBehaviourFsm wraps it.
        /// </summary>
        public FSM __pRealFsm { get; set; }

        /// <summary>
        /// Incremented by each SetNextState on a registered key; each call keeps its own copy to
        /// detect nested transitions.
        /// </summary>
        private int mStateSwitchCount状态变更计数 = 0;

        /// <summary>
        /// Set from the current state's Enter/Update result during SetNextState; while true,
        /// UpdateFsm skips updating.
        /// </summary>
        private bool mIsCurrentStateFinished;

        /// <summary>
        /// History of entered states capped at 20; the last entry is the current state.
        /// </summary>
        private Queue<DDState<STATE, FSM>> mStateQueue状态执行队列 = new Queue<DDState<STATE, FSM>>();


        private Dictionary<STATE, DDState<STATE, FSM>> mStates =
            new Dictionary<STATE, DDState<STATE, FSM>>();

        private STATE mDefaultKey = default(STATE);

        public bool pNeedDebug { get; set; }

        public DDFsm()
        {
        }

        public void IsDebugBreak() {
            if ( pNeedDebug ) {
                bool test = pNeedDebug;
            }
        }

        #region property 属性

        public virtual DDState<STATE, FSM> pCurrentState
        {
            get
            {
                // Null until the first registered state has been entered.
                return mStateQueue状态执行队列.LastOrDefault();
            }
        }

        public STATE pKey
        {
            get
            {
                // Requires a current state; before the first transition pCurrentState is null.
                return pCurrentState.pStateKey;
            }

            set
            {
                this.SetNextState(value);
            }
        }
        #endregion

        public virtual DDState<STATE, FSM> GetState(STATE aState)
        {
            // Unregistered keys give null.
            if (mStates.ContainsKey(aState))
            {
                return mStates[aState];
            }
            return null;
        }

        public virtual STATE pDefaultKey
        {
            get
            {
                return mDefaultKey;
            }

            set
            {
                mDefaultKey = value;

                    // Only the very first default triggers a transition; later assignments just
                    // store the key.
                    if (pCurrentState == null) {
                        //如果还没有初始设置过值, 就用当前过渡进来
                        SetNextState(value);
                    }
            }
        }

        public virtual void SetNextState(STATE aKey, params object[] aData)
        {
            // Unregistered keys are ignored: no counter change, no exit, no enter.
            if (mStates.ContainsKey(aKey))
            {
                ++mStateSwitchCount状态变更计数;
                int lTickID = mStateSwitchCount状态变更计数;

                mIsCurrentStateFinished = false;
                
                {
                    DDState<STATE, FSM> vNewState = mStates[aKey];

                    // Taken before enqueueing, since afterwards pCurrentState already returns the
                    // new state.
                    DDState<STATE, FSM> vCurrentState = pCurrentState;

                    // Drops the oldest entry so the queue never exceeds 20; with 20 entries one is
                    // removed before the 21st is added.
                    if (mStateQueue状态执行队列.Count >= 20) {
                        mStateQueue状态执行队列.Dequeue();
                    }
                    mStateQueue状态执行队列.Enqueue(vNewState);

                    // The first transition has no previous state, so nothing is exited.
                    if (vCurrentState != null)
                    {
                        vCurrentState.ExitState(vNewState);
                    }

                    if (pNeedDebug) {
                    }
                    

                    //加载进入状态
                    vNewState.pStateFrameCount = 0;
                    // Counters restart at zero for every entry, including re-entering the same
                    // state.
                    vNewState.pStateTime = 0;
                       
                    // EnterState may itself call SetNextState, which bumps the counter.
                    bool lFinished = vNewState.EnterState(vCurrentState, aData);

                    //判断是否还是当前状态, 如果已经被切换掉了, 就不再执行了
                    if(lTickID == mStateSwitchCount状态变更计数) {
                        // If a nested switch happened, that call's own finished flag is kept
                        // instead.
                        mIsCurrentStateFinished = lFinished;
                    }

                    // Example: this call holds tick 3; EnterState switches again so the counter is
                    // 4, and the stale state is not updated.
                    if(lFinished || lTickID != mStateSwitchCount状态变更计数)
                    {
                        return;
                    }

                    //进入状态之后, 立刻执行状态. 不用等下一帧了
                    lFinished = vNewState.UpdateState();
                    //判断是否还是当前状态, 如果已经被切换掉了, 就不再执行了
                    if (lTickID == mStateSwitchCount状态变更计数) {
                        // This first update runs in the same call as entry, not on the next frame.
                        mIsCurrentStateFinished = lFinished;
                    }
                }
            }
        }

        public virtual void AddState(DDState<STATE, FSM> aState)
        {
            // True when a subclass such as DDChildFsm is itself the FSM type; otherwise the
            // wrapping FSM from __pRealFsm is used.
            if (this is FSM)
            {
                //向下转型
                aState.pParentFsm = this as FSM;
            }
            else
            {
                //组合模式的情况
                aState.pParentFsm = __pRealFsm;
            }

            // A second state with the same key replaces the first.
            mStates[aState.pStateKey] = aState;
        }

        public virtual bool UpdateFsm()
        {
            // Stays true until the next SetNextState clears it.
            if ( mIsCurrentStateFinished ) {
                return true;
            }

            DDState<STATE, FSM> vCurrentState = pCurrentState;
            if (vCurrentState != null)
            {
                vCurrentState.pStateFrameCount++;
                // Frame count and smoothed delta time accumulate only while the state is not
                // finished.
                vCurrentState.pStateTime += Time.smoothDeltaTime;

                // The result is returned but not stored, so the state is updated again on later
                // calls.
                return vCurrentState.UpdateState();
            }

            // False when no state has been entered yet.
            return false;
        }

        public virtual void AddEmptyState(STATE aState)
        {
            // Base DDState returns true from EnterState, so an empty state counts as finished as
            // soon as it is entered.
            AddState(new DDState<STATE, FSM>(aState));
        }
    }

    //---

}
