/*
 * Sends a list of LED content models to one device address in order, with one native send call per
 * model, and reports the outcome through a single completion event. WriteLEDContent starts at
 * WriteStartIndex, moves the index forward after each successful send and then calls itself for
 * the next model, so the index is state that lasts between calls. The isIdle flag guards entry,
 * and handlers subscribe through a lock-free add and remove.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace LEDDeviceServiceEx
{
    /// <summary>
    /// LED发送协议类
    /// </summary>
    public class LEDProtocol
    {
        public delegate void LEDRespondHandler(object sender, bool isSuc);
        private LEDRespondHandler ledWriteDataComplete;
        /// <summary>
        /// LED写入完成事件
        /// </summary>
        public event LEDRespondHandler LEDWriteDataComplete
        {
            add
            {
                LEDRespondHandler current, expected;
                current = ledWriteDataComplete;
                // This compare-and-swap loop builds the combined delegate from a snapshot and
                // stores it only if the field still holds that snapshot; if another thread changed
                // the field, the loop retries with the newer value so no subscription is lost.
                do
                {
                    expected = current;
                    LEDRespondHandler combined = (LEDRespondHandler)Delegate.Combine(expected, value);
                    current = Interlocked.CompareExchange(ref ledWriteDataComplete, combined, expected);
                }
                while (current != expected);
            }
            remove
            {
                LEDRespondHandler current, expected;
                current = ledWriteDataComplete;
                do
                {
                    expected = current;
                    LEDRespondHandler remaining = (LEDRespondHandler)Delegate.Remove(expected, value);
                    current = Interlocked.CompareExchange(ref ledWriteDataComplete, remaining, expected);
                }
                while (current != expected);
            }
        }

        /// <summary>
        /// WriteLEDContent never resets this index, so after a full run it equals the list count
        /// and a later call with the same list reports success at once without sending.
        /// </summary>
        public int _WriteStartIndex = 0;

        public int WriteStartIndex
        {
            get
            {
                return _WriteStartIndex;
            }
            set
            {
                _WriteStartIndex = value;
            }
        }

        private List<LEDContentModel> ledContentModelList = new List<LEDContentModel>();
        private string ledIP = string.Empty;

        /// <summary>
        /// True while no send is in progress. It is cleared before each send, so a second call made
        /// while a send is in progress does nothing.
        /// </summary>
        private bool isIdle = true;

        /// <summary>
        /// 写入LED模块内容
        /// </summary>
        public void WriteLEDContent(string LEDIP, List<LEDContentModel> LEDContentModelList, bool isOffPowerSave = false)
        {
            // These are assigned before the idle check, so even a call that is ignored still
            // replaces the stored address and list.
            ledIP = LEDIP;
            ledContentModelList = LEDContentModelList;
            if (isIdle)
            {
                isIdle = false;
                // An empty list, or an index already at or past the end, reaches the else branch
                // and raises the event with true.
                if (WriteStartIndex < LEDContentModelList.Count)
                {
                    LEDContentModel model = LEDContentModelList[WriteStartIndex];
                    if (model != null)
                    {
                        int result = QYLED_DLL.SendInternalText_Net(model.MaterialContent, LEDIP, model.NetProtocol, model.AreaWidth
                                                        , model.AreaHeight, model.UID, model.LEDColor, model.ShowType
                                                        , model.MoveSpeed, model.StopTime, model.FontColor, model.FontStyle
                                                        , model.FontSize, model.UpdateStyle, isOffPowerSave);

                        if (result == 0)
                        {
                            // The flag is restored before recursing so the nested call passes the
                            // idle check; for example, with 3 models the fourth nested call finds
                            // index 3 equal to Count and raises success.
                            isIdle = true;
                            WriteStartIndex++;
                            WriteLEDContent(ledIP, ledContentModelList, isOffPowerSave);
                        }
                        else
                        {
                            // A nonzero result stops the run with WriteStartIndex still on the
                            // failed model, so a later call starts again from that model.
                            isIdle = true;
                            if (ledWriteDataComplete != null) ledWriteDataComplete(this, false);
                        }
                    }
                    else
                    {
                        isIdle = true;
                        if (ledWriteDataComplete != null) ledWriteDataComplete(this, false);
                    }
                }
                else
                {
                    isIdle = true;
                    if (ledWriteDataComplete != null) ledWriteDataComplete(this, true);
                }
            }
        }
    }
}
