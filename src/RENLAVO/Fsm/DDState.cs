using System;

namespace RENLAVO
{
    /// <summary>
    /// 状态接口, 这里使用多态  不使用委托
    /// </summary>
    /// <typeparam name="STATE"></typeparam>
    /// <typeparam name="FSM"></typeparam>
    public class DDState<STATE, FSM>
        where STATE : struct, IComparable
        where FSM : class, IDDFsm<STATE, FSM>
    {
        /// <summary>
        /// Nothing in this class advances these counters; they are public for the driving machine.
        /// </summary>
        public int pStateFrameCount;
        public float pStateTime;

        /// <summary>
        /// Fixed at construction, so one instance always stands for exactly one key.
        /// </summary>
        public readonly STATE pStateKey;
        public FSM pParentFsm;

        public DDState(STATE aKey)
        {
            pStateKey = aKey;
        }

        /// <summary>
        /// 返回true表示状态已完成, 进入后不再立刻执行UpdateState
        /// </summary>
        /// <param name="aData"></param>
        /// <returns></returns>
        public virtual bool EnterState(DDState<STATE, FSM> aPrevious, params object[] aData)
        {
            // Base states report entry as finished, so by the rule above no UpdateState runs right
            // after entering.
            return true;
        }

        /// <summary>
        /// 更新帧的时候
        /// 内部不用进行下个状态的转换, 外部的Fsm会处理
        /// </summary>
        public virtual bool UpdateState()
        {
            return true;
        }

        public virtual void ExitState(DDState<STATE, FSM> aNext)
        {

        }
    }
}
