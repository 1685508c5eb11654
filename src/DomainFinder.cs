/*
 * Checks whether one domain name is registered by querying an HTTP check service, then reports the
 * outcome in the main form's result list. checkDomain takes an unused state object, matching a
 * thread-pool callback. It fetches the reply on the calling thread and then hands the list update
 * and counter change to the UI thread. The form's pending-lookup counter is shared by every
 * running lookup, and when it reaches zero the form's buttons are re-enabled and its progress
 * label is hidden.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace GarreVik
{
    public class DomainFinder
    {
        private string _sCurrDomain;
        private MainForm _frmMain;

        public DomainFinder(string sCurrDomain, MainForm frmMain)
        {
            _sCurrDomain = sCurrDomain;
            _frmMain = frmMain;
        }

        public void checkDomain(Object stateInfo)
        {
            string sUrl = "";
            string sBackCode = "";
            // Returncode 200 must appear before the original code is read: 210 is reported as
            // available, 211 as registered, and anything else as a parameter error.
            Regex regexSuccess = new Regex("<returncode>200");
            Regex regexNotUsed = new Regex("<original>210");
            Regex regexUsed = new Regex("<original>211");
            sUrl = "http://panda.www.net.cn/cgi-bin/check.cgi?area_domain=" + _sCurrDomain;            
            HTTPReq hrFindDomain = new HTTPReq(sUrl);
            // The reply is decoded as GB2312, and the fetch blocks the thread that calls it.
            sBackCode = hrFindDomain.fetchHttpContent("GB2312");
            // 结果列表和按钮只在界面线程上改变（窗口已关闭时不再改变）
            if (_frmMain.IsHandleCreated)
                _frmMain.BeginInvoke(new MethodInvoker(delegate
                {
                    if (regexSuccess.IsMatch(sBackCode))
                    {
                        if (regexNotUsed.IsMatch(sBackCode))
                        {
                            _frmMain.lstDomainRs.Items.Add(_sCurrDomain + "  可以注册");
                        }
                        else if (regexUsed.IsMatch(sBackCode))
                        {
                            _frmMain.lstDomainRs.Items.Add(_sCurrDomain + "  已被注册");
                        }
                        else
                        {
                            _frmMain.lstDomainRs.Items.Add(_sCurrDomain + "  参数错误");
                        }
                    }
                    else
                    {
                        _frmMain.lstDomainRs.Items.Add(_sCurrDomain + "  查询失败");
                    }
                    // The counter is decremented only inside the UI-thread delegate, so lookups
                    // never change it concurrently. If the form's handle is gone, the decrement is
                    // skipped.
                    _frmMain.iDomainLookupTrNum--;
                    if (_frmMain.iDomainLookupTrNum == 0)
                    {
                        _frmMain.btnDomainAdd.Enabled = true;
                        _frmMain.btnDomainLookup.Enabled = true;
                        _frmMain.btnClearDomain.Enabled = true;
                        _frmMain.lblDomainProg.Visible = false;
                    }
                }));
        }
    }
}
