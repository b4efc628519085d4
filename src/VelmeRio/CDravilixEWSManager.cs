/*
 * Keeps one Exchange Web Services connection: its credentials, token expiry, server version, the
 * current and root folders, and the last item search. Beside the connection it converts between
 * EWS and Aspose MAPI property types and enum codes, decides which property ids and item classes
 * are copied, and pauses worker threads when the server reports it is busy. Busy pauses are
 * coordinated across threads through the static Module1 delay and waiter count, guarded by one
 * shared lock. The message getters read m_pExchangeEWSPropertyObject, which
 * InitializeFolderPropertySet creates when it is null. Dispose clears every field through
 * ReleaseAllData and then disposes the default folder manager.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text;
using Aspose.Email.Mapi;
using Microsoft.Exchange.WebServices.Data;
using System.Security.Cryptography;
using Microsoft.Identity.Client;
using ExchMailbox;
using System.Runtime.InteropServices;
using System.Globalization;
using MapiPropertyType = Microsoft.Exchange.WebServices.Data.MapiPropertyType;


namespace VelmeRio
{
    internal partial class CDravilixEWSManager : IDisposable
    {
        /// <summary>
        /// Set back to null by InitializeFolderPropertySet each time it runs.
        /// </summary>
        public String m_sConnectionError;
        /// <summary>
        /// Integer flag. A value of 1 makes CheckAccessTokenExpire report the token as expired even
        /// when the token is still valid. InitializeFolderPropertySet and ReleaseAllData set it
        /// back to 0.
        /// </summary>
        public Int32 m_bIsConnectionWasClosed;
        /// <summary>
        /// Set back to 0 by InitializeFolderPropertySet each time it runs.
        /// </summary>
        public Int32 m_iServiceRequestAttemptCount;
        private String m_sImpersonateUserName;
        /// <summary>
        /// Created on the first call to InitializeFolderPropertySet. The email getters build their
        /// property sets from it, so they need it to be non-null.
        /// </summary>
        public CExchangeEWSPropertyObject m_pExchangeEWSPropertyObject;

        /// <summary>
        /// True once the property object has been told the current server generation.
        /// InitializeFolderPropertySet clears it when the generation changes and sets it again
        /// after passing on the new value.
        /// </summary>
        public Boolean m_bIsInitializeFolderPropertySet;
        public Boolean m_bIsExchange2013OrUpper;
        public IPublicClientApplication m_pPublicClientApp;
        /// <summary>
        /// ReleaseAllData sets this field and the next two back to 0.
        /// </summary>
        public Int32 m_iServerReadAttemptCount;
        public Int32 m_iServerSleepTime;
        public Int32 m_iServerTimeOut;
        public String m_pStrItemCollectionError;
        /// <summary>
        /// Result of the last item search. ReleaseItemCollectionData empties it in place and then
        /// drops it.
        /// </summary>
        public FindItemsResults<Item> m_pItemCollection;
        public ExchangeService m_pExchangeService;
        /// <summary>
        /// True only while InitializeNewExchangeService is running. ReleaseAllData also clears it.
        /// </summary>
        public Boolean m_bIsInitializeNewService;
        public Boolean m_bIsCallFromThread;
        /// <summary>
        /// Local time at which the access token expires, compared with DateTime.Now. While it holds
        /// DateTime.MinValue, GetAccessToken reports 500 instead of a file time, and an online
        /// connection always counts as expired.
        /// </summary>
        private DateTime m_dtAccessTokenExpire;
        private String m_strAccessToken;
        private String m_strWebAccessToken;
        private String m_strClientId;
        private String m_strClientSecret;
        private String m_strTenantId;
        private String m_strServerName;
        private String m_sLoginUserName;
        private String m_sAccountId;
        private String m_sGroupMailboxName;
        private String m_sAccessTokenFilePath;
        private String m_sMailboxHeaderUserName;
        private Int32 m_bIsGroupMailbox;
        /// <summary>
        /// Version index that GetServerVersion turns into an ExchangeVersion. ReleaseAllData sets
        /// it to 0, which maps to Exchange2007_SP1.
        /// </summary>
        private Int32 m_iExchangeVersion;
        private Int32 m_iMailboxType;
        /// <summary>
        /// Chooses which rebuild method InitializeNewExchangeService calls: 0, 1, 2 or 3.
        /// ReleaseAllData leaves it unchanged.
        /// </summary>
        private Int32 m_iInitializeType;
        private Boolean m_bAccessTokenWriteFalse;
        /// <summary>
        /// While false, CheckAccessTokenExpire returns false at once, so no credential refresh is
        /// ever started. ReleaseAllData does not reset it.
        /// </summary>
        private Boolean m_bIsConnectionOnline;
        /// <summary>
        /// GetCurFolderId reads this folder's id, and InitializeNewExchangeService reopens that
        /// folder after rebuilding the service.
        /// </summary>
        private Folder m_pCurrentExchangeFolderInfo;
        private Folder m_pRootExchangeFolderInfo;
        private Boolean m_bIsPropertyWithBody;
        /// <summary>
        /// ReleaseAllData releases this manager's data, and Dispose(true) disposes it last.
        /// </summary>
        public readonly ST_DEFAULT_FOLDER_MANAGER m_objST_DEFAULT_FOLDER_MANAGER;
        public Boolean m_bIsArchive;
        public Boolean m_bIsPublicFolder;
        // Guards the busy delay and the waiter count that the threads of all managers share.
        private static readonly Object m_objBackOffLock = new Object();

        /// <summary>
        /// Called only from Dispose(true). It releases all the data held by this manager.
        /// </summary>
        private void DestroyManager()
        {
            ReleaseAllData();
        }
        /// <summary>
        /// Returns 30 s for the three mailbox-unavailable errors and 0 for any other error. A
        /// result of 0 makes EWSBusyBackOffMilliseconds return false unless another caller has posted
        /// a delay.
        /// </summary>
        public Int32 GetBackOffMilliseconds(ServiceResponseException exception)
        {
            // Any other error code keeps 0. A 30 000 ms result is not above the 30 000 ms band of
            // EWSBusyBackOffMilliseconds, so it is waited out without any padding.
            Int32 iBackOffMilliseconds = 0;
            if (exception.ErrorCode == ServiceError.ErrorMailboxStoreUnavailable)
            {
                iBackOffMilliseconds = 30 * 1000;
            }
            else if (exception.ErrorCode == ServiceError.ErrorMailboxMoveInProgress)
            {
                iBackOffMilliseconds = 30 * 1000;
            }
            else if (exception.ErrorCode == ServiceError.ErrorMailboxLogonFailed)
            {
                iBackOffMilliseconds = 30 * 1000;
            }
            return iBackOffMilliseconds;
        }
        /// <summary>
        /// Turns the stored version index into an ExchangeVersion. Index 0 gives Exchange2007_SP1;
        /// 1, 6 and any unknown index give Exchange2010.
        /// </summary>
        public ExchangeVersion GetServerVersion()
        {
            ExchangeVersion ewsServerVersion;

            switch (m_iExchangeVersion)
            {
                case 0:
                    {
                        ewsServerVersion = ExchangeVersion.Exchange2007_SP1;
                        break;
                    }
                case 1:
                    {
                        ewsServerVersion = ExchangeVersion.Exchange2010;
                        break;
                    }
                case 2:
                    {
                        ewsServerVersion = ExchangeVersion.Exchange2010_SP1;
                        break;
                    }
                case 3:
                    {
                        ewsServerVersion = ExchangeVersion.Exchange2010_SP2;
                        break;
                    }
                case 4:
                    {
                        ewsServerVersion = ExchangeVersion.Exchange2013;
                        break;
                    }
                case 5:
                    {
                        ewsServerVersion = ExchangeVersion.Exchange2013_SP1;
                        break;
                    }
                // Index 6 has no case and falls to the default, Exchange2010.
                case 7:
                    {
                        ewsServerVersion = ExchangeVersion.Exchange2016;
                        break;
                    }
                default:
                    {
                        ewsServerVersion = ExchangeVersion.Exchange2010;
                        break;
                    }
            }
            return ewsServerVersion;
        }
        /// <summary>
        /// Resets the connection error and the attempt counters on every call. The property object
        /// is created only once; later calls pass the server generation to it again only when the
        /// generation has changed or the ready flag has been cleared.
        /// </summary>
        public void InitializeFolderPropertySet(Boolean bIsExchange2013OrUpper)
        {
            m_bIsConnectionWasClosed = 0;
            m_sConnectionError = null;
            m_iServiceRequestAttemptCount = 0;
            if (m_pExchangeEWSPropertyObject == null)
            {
                m_pExchangeEWSPropertyObject = new CExchangeEWSPropertyObject();
                m_bIsExchange2013OrUpper = bIsExchange2013OrUpper;
                m_pExchangeEWSPropertyObject.SetExchange2013OrUpper(bIsExchange2013OrUpper);
                m_bIsInitializeFolderPropertySet = true;
            }
            else
            {
                // Example: the object was created with false and the call now passes true. The
                // flag is cleared, the new value is stored, and the check below calls
                // SetExchange2013OrUpper(true). If the same value is passed again, nothing is
                // updated.
                if (m_bIsExchange2013OrUpper != bIsExchange2013OrUpper)
                {
                    m_bIsInitializeFolderPropertySet = false;
                }
                m_bIsExchange2013OrUpper = bIsExchange2013OrUpper;
                // The ready flag is public, so it can also be false here when the generation has
                // not changed. In that case the same value is passed to the property object again.
                if (m_bIsInitializeFolderPropertySet != true)
                {
                    m_pExchangeEWSPropertyObject.SetExchange2013OrUpper(bIsExchange2013OrUpper);
                    m_bIsInitializeFolderPropertySet = true;
                }
            }

        }
        public void UnInitializeAllPropertySet()
        {
        }
        /// <summary>
        /// Empties the Folders collection of a search result in place, removing entries from the
        /// last index down. A null result or a null Folders collection is left alone.
        /// </summary>
        public void ReleaseFolderCollectionData(FindFoldersResults pFolderList)
        {
            if (pFolderList != null)
            {
                Collection<Folder> pFolders = pFolderList.Folders;
                if (pFolders != null)
                {
                    for (int iIndex = pFolders.Count - 1; iIndex >= 0; iIndex--)
                    {
                        pFolders.RemoveAt(iIndex);
                    }
                }
                if (pFolderList.Folders != null)
                {
                    pFolderList.Folders.Clear();
                }
            }
        }
        /// <summary>
        /// Decides whether a property id is copied. Zero is never copied. A named id
        /// (bIsNamedProperty == 1) is rejected above 0xFFFE or when it is one of the listed ids.
        /// Any other id is rejected above 0x8000, inside the listed ranges, or when it is one of
        /// the single ids below. Everything else returns true. strMessageClass does not affect the
        /// result.
        /// </summary>
        public Boolean IsItemPropertiesProcess(String strMessageClass, Int64 lLongId, Int32 bIsNamedProperty)
        {
            if (lLongId == 0)
            {
                return false;
            }
            Boolean bIsValid = true;

            // Named ids. Example: 0x8501 is listed and returns false, 0x8502 returns true, and
            // 0xFFFF is above 0xFFFE and returns false.
            if (bIsNamedProperty == 1)
            {
                if (lLongId > 0xFFFE)
                {
                    bIsValid = false;
                }
                else if (lLongId == 0x8005 ||
                    lLongId == 0x8006 ||
                    lLongId == 0x8022 ||
                    lLongId == 0x8581 ||
                    lLongId == 0x8205 ||
                    lLongId == 0x8218 ||
                    lLongId == 0x8224 ||
                    lLongId == 0x812A ||
                    lLongId == 0x10 ||
                    lLongId == 0x8501)
                {
                    bIsValid = false;
                }
            }
            else
            {
                // Plain ids. The test is strictly greater than, so 0x8000 passes here. It also
                // falls outside the 0x7C00 to 0x7FFF range, so 0x8000 returns true.
                if (lLongId > 0x8000)
                {
                    bIsValid = false;
                }
                else if ((lLongId >= 0xC00 && lLongId <= 0xDFF) ||
                lLongId >= 0xE00 && lLongId <= 0xE05 ||
                lLongId >= 0xE08 && lLongId <= 0xFFF ||
                lLongId >= 0x6000 && lLongId <= 0x65FF ||
                lLongId >= 0x6600 && lLongId <= 0x67EF ||
                lLongId >= 0x7C00 && lLongId <= 0x7FFF)
                {
                    bIsValid = false;
                }
                else if (lLongId == 0x340D ||
                lLongId == 0x3007 ||
                lLongId == 0x3008 ||
                lLongId == 0x5D09 ||
                lLongId == 0x3414)
                {
                    bIsValid = false;
                }
                else if (lLongId == 0xE28 || lLongId == 0xE29)
                {
                    bIsValid = false;
                }

            }
            return bIsValid;
        }
        /// <summary>
        /// Rebuilds the credentials when the token expires within 5 minutes or the connection was
        /// marked closed, and returns whatever InitializeExchangeCredentials returns. Otherwise it
        /// returns true without doing anything, which includes every offline case.
        /// </summary>
        public Boolean CheckAndInitializeExpireAccessToken(ref char[] strError)
        {
            if (CheckAccessTokenExpire(5))
            {
                return InitializeExchangeCredentials(ref strError);
            }
            return true;
        }
        public String GetWebAccessToken()
        {
            return m_strWebAccessToken;
        }
        /// <summary>
        /// Treats the token as expired if it expires within iMinute minutes from now, or if the
        /// connection was marked as closed. When offline it always reports the token as not
        /// expired, so no credential refresh is triggered.
        /// </summary>
        public Boolean CheckAccessTokenExpire(Int32 iMinute)
        {
            if (m_bIsConnectionOnline == false)
            {
                return false;
            }
            Boolean bIsExpired = true;
            DateTime dtAccessTokenExpire;
            DateTime dtToday = DateTime.Now;
            // Example: now is 10:00 and iMinute is 5, so the limit is 10:05. A token that expires
            // at 10:04 is not later than the limit and counts as expired. A token that expires at
            // 10:06 is still valid unless the connection was marked closed.
            dtAccessTokenExpire = dtToday.AddMinutes(iMinute);
            if (m_dtAccessTokenExpire > dtAccessTokenExpire)
            {
                bIsExpired = false;
                // A closed connection forces the expired result even when the token is still good,
                // so callers such as CheckAndInitializeExpireAccessToken rebuild the credentials.
                if (m_bIsConnectionWasClosed == 1)
                {
                    bIsExpired = true;
                }
            }
            return bIsExpired;
        }
        /// <summary>
        /// Waits out a server-busy delay and returns true when the job may retry. The delay is
        /// shared through Module1.g_iBackOffMilliseconds, so concurrent callers wait for the largest
        /// delay any of them has asked for. Returns false when the delay is zero or less, when the
        /// job is stopped, or when the access token expires within 5 minutes.
        /// </summary>
        public Boolean EWSBusyBackOffMilliseconds(Int32 iBackOffMilliseconds)
        {
            Boolean bIsReturn = true;

            // Pads the requested delay by band. Above 20 minutes it is set to exactly 1 200 000
            // ms. From 60 001 ms up it gets 10 s more, and from 30 001 ms up it gets 5 s more.
            // Example: 45 000 becomes 50 000, 90 000 becomes 100 000, and 30 000 stays 30 000. A
            // value just under the cap can end above it: 1 195 000 becomes 1 205 000.
            if (iBackOffMilliseconds > (20 * 60 * 1000))
            {
                iBackOffMilliseconds = 20 * 60 * 1000;
            }
            else if (iBackOffMilliseconds > (1 * 60 * 1000))
            {
                iBackOffMilliseconds += 10 * 1000;
            }
            else if (iBackOffMilliseconds > (30 * 1000))
            {
                iBackOffMilliseconds += (5 * 1000);
            }
            // When another caller has already posted a longer delay, this caller waits that long
            // instead. Otherwise the larger of the shared value and this value is written under
            // the lock, so the shared delay never shrinks here.
            if ((Module1.g_iBackOffMilliseconds > 0) && (Module1.g_iBackOffMilliseconds > iBackOffMilliseconds))
            {
                iBackOffMilliseconds = Module1.g_iBackOffMilliseconds;
            }
            else
            {
                lock (m_objBackOffLock)
                {
                    Module1.g_iBackOffMilliseconds = Module1.g_iBackOffMilliseconds >= iBackOffMilliseconds ? Module1.g_iBackOffMilliseconds : iBackOffMilliseconds;
                }
            }
            // Remembers which shared delay this wait is based on, so that a longer delay posted
            // later can be added to the time still left.
            Int32 iCurrentBackOffTime = iBackOffMilliseconds;
            const Int32 SleepSecond = 1000;

            // Reached with zero or less only when both this delay and the shared delay are zero or
            // less. It returns before the waiter count is raised, so there is nothing to undo.
            if (iBackOffMilliseconds <= 0)
            {
                return false;
            }
            lock (m_objBackOffLock)
            {
                // Counts the threads that are currently waiting here. The last one to leave clears
                // the shared delay further down.
                Module1.g_iEWSBusyBackOffMillisecondsRunningCount++;
            }
            bIsReturn = true;
            if (Module1.g_dwJobRunningStatus != Module1.ENUM_RUNNING_STATUS.STOP_RUNNING)
            {
                while (true)
                {
                    Module1.Sleep(SleepSecond);
                    iBackOffMilliseconds -= SleepSecond;
                    // Example: this wait started at 30 000 ms and 5 s have passed, leaving 25 000.
                    // Another thread then posts 60 000. The time left becomes 25 000 + 30 000 = 55
                    // 000, so the total wait is 60 000 ms from the start.
                    if (iCurrentBackOffTime < Module1.g_iBackOffMilliseconds)
                    {
                        iBackOffMilliseconds += Module1.g_iBackOffMilliseconds - iCurrentBackOffTime;
                        iCurrentBackOffTime = Module1.g_iBackOffMilliseconds;
                    }
                    // Stops once 1 s or less is left and sleeps one more second, so waits come in
                    // whole seconds. Example: 30 000 ms gives 29 sleeps in the loop plus 1 final
                    // sleep, 30 s in all. Any delay of 2 000 ms or less still takes 2 s.
                    if (iBackOffMilliseconds <= SleepSecond)
                    {
                        Module1.Sleep(SleepSecond);
                        break;
                    }
                    // Stopping is checked only after each full sleep, so a stop request is noticed
                    // within about a second.
                    if (Module1.g_dwJobRunningStatus == Module1.ENUM_RUNNING_STATUS.STOP_RUNNING)
                    {
                        bIsReturn = false;
                        break;
                    }
                }
            }
            else
            {
                bIsReturn = false;
            }
            // After a normal exit the time left is above zero whenever the starting delay was over
            // 1 000 ms, so the token check runs. It is skipped when the wait was 1 s or less, and
            // also after a stop, when the result is already false.
            if ((iBackOffMilliseconds > 0) && (Module1.g_dwJobRunningStatus != Module1.ENUM_RUNNING_STATUS.STOP_RUNNING))
            {
                // Returns false when the token now expires within 5 minutes, or when the
                // connection was marked closed.
                if (CheckAccessTokenExpire(5))
                {
                    bIsReturn = false;
                }
            }
            // Leaving lowers the waiter count. When the last waiter leaves, the shared delay is
            // reset to 0, so the next busy error starts again from its own value.
            lock (m_objBackOffLock)
            {
                Module1.g_iEWSBusyBackOffMillisecondsRunningCount--;
                Module1.g_iBackOffMilliseconds = Module1.g_iEWSBusyBackOffMillisecondsRunningCount == 0 ? 0 : Module1.g_iBackOffMilliseconds;
            }
            // A successful wait sleeps one more second before the caller retries.
            if (bIsReturn == true)
            {
                Module1.Sleep(SleepSecond);
            }
            // Keeps this object reachable until all the sleeps above have finished.
            GC.KeepAlive(this);
            return bIsReturn;
        }
        /// <summary>
        /// Applies the same padding and cap as EWSBusyBackOffMilliseconds, then publishes the result
        /// as the shared delay without sleeping. The caller's value is raised to the shared delay
        /// when that is larger. The shared value only ever grows here.
        /// </summary>
        public void UpdateEWSBusyBackOffMilliseconds(ref Int32 iBackOffMilliseconds)
        {
            // Works from a copy so that every band test uses the caller's original value. Example:
            // 45 000 becomes 50 000 and 20 000 is left unchanged.
            Int32 iTempBackOffTime = iBackOffMilliseconds;

            if (iTempBackOffTime > (20 * 60 * 1000))
            {
                iBackOffMilliseconds = 20 * 60 * 1000;
            }
            else if (iTempBackOffTime > (1 * 60 * 1000))
            {
                iBackOffMilliseconds = iTempBackOffTime + (10 * 1000);
            }
            else if (iTempBackOffTime > (30 * 1000))
            {
                iBackOffMilliseconds = iTempBackOffTime + (5 * 1000);
            }

            // The caller's value is raised to the shared delay when that is longer. Unlike
            // EWSBusyBackOffMilliseconds, the shared value is written under the lock in every
            // case.
            if ((Module1.g_iBackOffMilliseconds > 0) && (Module1.g_iBackOffMilliseconds > iBackOffMilliseconds))
            {
                iBackOffMilliseconds = Module1.g_iBackOffMilliseconds;
            }

            // The waiter count is not changed here, so the posted delay stays until a waiter in
            // EWSBusyBackOffMilliseconds leaves with the count back at 0.
            lock (m_objBackOffLock)
            {
                Module1.g_iBackOffMilliseconds = Module1.g_iBackOffMilliseconds >= iBackOffMilliseconds ? Module1.g_iBackOffMilliseconds : iBackOffMilliseconds;
            }
        }
        /// <summary>
        /// Sleeps in 500 ms steps and checks for a stop between steps. Returns false when the job
        /// is stopped before or during the wait. An argument of 0 means 2 000 ms.
        /// </summary>
        public Boolean RetrySleepTime(Int32 iSetSleepTime)
        {
            Boolean bIsReturn = true;

            Int32 iSleepSecond = iSetSleepTime == 0 ? (2 * 1000) : iSetSleepTime;
            if (Module1.g_dwJobRunningStatus != Module1.ENUM_RUNNING_STATUS.STOP_RUNNING)
            {
                while (true)
                {
                    Module1.Sleep(500);
                    // Example: 2 000 ms goes down to 1 500, 1 000 and then 500. At 500 the loop
                    // takes one last 500 ms sleep, so there are four sleeps and 2 s in all. A
                    // negative argument still sleeps two steps, 1 s in all.
                    iSleepSecond -= 500;
                    if (iSleepSecond <= 500)
                    {
                        Module1.Sleep(500);
                        break;
                    }
                    if (Module1.g_dwJobRunningStatus == Module1.ENUM_RUNNING_STATUS.STOP_RUNNING)
                    {
                        bIsReturn = false;
                        break;
                    }
                }
            }
            else
            {
                bIsReturn = false;
            }
            GC.KeepAlive(this);
            return bIsReturn;
        }
        /// <summary>
        /// Waits only while a shared busy delay is posted, for at least 60 s or for the shared
        /// delay if that is longer. It stops early when the shared delay is reset to 0 or the job
        /// is stopped. The caller is not told which of these ended the wait.
        /// </summary>
        public void WaitBusyBackOffMilliseconds()
        {
            if (Module1.g_iBackOffMilliseconds > 0)
            {
                Int32 iCurrentSleepTime;
                Int32 iSleepTime = Module1.g_iBackOffMilliseconds > ((60 * 1000)) ? Module1.g_iBackOffMilliseconds : ((60 * 1000));
                iCurrentSleepTime = 1 * (1000);
                while ((iSleepTime > 0) && (Module1.g_dwJobRunningStatus != Module1.ENUM_RUNNING_STATUS.STOP_RUNNING))
                {
                    // The step is subtracted before the sleep, so the last sleep can run past the
                    // target.
                    iSleepTime = iSleepTime - iCurrentSleepTime;
                    Module1.Sleep(iCurrentSleepTime);
                    iCurrentSleepTime += (1000);
                    // Steps grow 1, 2, 3, 4, 5 s and then start again at 1 s, 15 s for each full
                    // cycle. Example: 60 000 ms takes exactly four cycles.
                    iCurrentSleepTime = iCurrentSleepTime <= (5000) ? iCurrentSleepTime : 1 * (1000);
                    // Waiters in EWSBusyBackOffMilliseconds reset the shared delay to 0 when the
                    // last of them leaves, and that ends this wait.
                    if (Module1.g_iBackOffMilliseconds <= 0)
                    {
                        break;
                    }
                }
                GC.KeepAlive(this);
            }
        }
        /// <summary>
        /// Returns the stored token and writes its expiry as a Windows file time. When no expiry
        /// has been set, it writes 500 instead, because DateTime.MinValue lies before 1601 and
        /// ToFileTime cannot represent it.
        /// </summary>
        public String GetAccessToken(ref Int64 dtAccessTokenExpire)
        {
            if (m_dtAccessTokenExpire == DateTime.MinValue)
            {
                dtAccessTokenExpire = 500;
                return m_strAccessToken;
            }
            dtAccessTokenExpire = m_dtAccessTokenExpire.ToFileTime();
            return m_strAccessToken;
        }
        /// <summary>
        /// Clears the stored search error. Then it empties the items and highlight terms of the
        /// last search in place and drops the reference. With no stored search, only the error is
        /// cleared.
        /// </summary>
        public void ReleaseItemCollectionData()
        {
            m_pStrItemCollectionError = null;
            if (m_pItemCollection != null)
            {
                Collection<Item> pItems = m_pItemCollection.Items;
                if (pItems != null)
                {
                    for (int iIndex = pItems.Count - 1; iIndex >= 0; iIndex--)
                    {
                        pItems.RemoveAt(iIndex);
                    }
                    pItems.Clear();

                }
                Collection<HighlightTerm> HighlightTerms = null;
                if (m_pItemCollection != null)
                {
                    HighlightTerms = m_pItemCollection.HighlightTerms;
                }
                if (HighlightTerms != null)
                {
                    for (int iIndex = HighlightTerms.Count - 1; iIndex >= 0; iIndex--)
                    {
                        HighlightTerms.RemoveAt(iIndex);
                    }
                    HighlightTerms.Clear();
                }
                m_pItemCollection = null;
            }
        }
        /// <summary>
        /// Returns the manager to an empty state: the search results, folders, service, client app,
        /// property object, tokens, ids, mailbox settings and server limits are all cleared. The
        /// token expiry, the online flag, the initialize type and the mailbox type keep their
        /// values.
        /// </summary>
        public void ReleaseAllData()
        {
            m_bIsInitializeNewService = false;
            m_bIsConnectionWasClosed = 0;
            ReleaseItemCollectionData();
            if (m_pCurrentExchangeFolderInfo != null)
            {
                m_pCurrentExchangeFolderInfo = null;
            }
            if (m_pRootExchangeFolderInfo != null)
            {
                m_pRootExchangeFolderInfo = null;
            }
            // The default folder manager releases its data here, and Dispose(true) disposes it
            // later.
            m_objST_DEFAULT_FOLDER_MANAGER.ReleaseAllData();
            if (m_pPublicClientApp != null)
            {
                m_pPublicClientApp = null;
            }
            if (m_pExchangeService != null)
            {
                m_pExchangeService = null;
            }
            // Dropping the property object while its ready flag is still true is harmless:
            // InitializeFolderPropertySet sees the null and creates a new object.
            if (m_pExchangeEWSPropertyObject != null)
            {
                m_pExchangeEWSPropertyObject = null;
            }
            m_strAccessToken = null;
            m_strWebAccessToken = null;
            m_strClientId = null;
            m_strTenantId = null;
            m_sAccountId = null;
            m_sAccessTokenFilePath = null;
            m_iServerTimeOut = 0;
            m_iServerSleepTime = 0;
            m_iServerReadAttemptCount = 0;
            m_sMailboxHeaderUserName = null;
            m_bIsGroupMailbox = 0;
            m_sGroupMailboxName = null;
            m_sImpersonateUserName = null;
            m_bIsArchive = false;
            m_bIsPublicFolder = false;
            m_strServerName = null;
            m_iExchangeVersion = 0;
            m_sLoginUserName = null;
            m_strClientSecret = null;
        }

        /// <summary>
        /// Rebuilds the service with the method that matches m_iInitializeType (0 to 3). Any other
        /// value leaves the result false. The current folder id is read before the rebuild so the
        /// same folder can be reopened afterwards. When that folder exists, the result of
        /// UpdateLastFolder replaces the result of the rebuild.
        /// </summary>
        public Boolean InitializeNewExchangeService(ref char[] strError)
        {
            // Stays true only while the service is being rebuilt, and is cleared again before
            // returning.
            m_bIsInitializeNewService = true;

            Boolean bIsInitialize = false;

            // The id is taken before the rebuild. An empty or null id means there is no folder to
            // reopen, and the rebuild result is returned as it is.
            String strFolderId = GetCurFolderId();
            if (m_iInitializeType == 1)
            {
                bIsInitialize = InitializeNewNormalOnPremiseMailbox(ref strError);
            }
            if (m_iInitializeType == 0)
            {
                bIsInitialize = InitializeNewImpersonateOnPremiseMailbox(ref strError);
            }
            if (m_iInitializeType == 2)
            {
                bIsInitialize = InitializeNewAccessToken(ref strError);
            }
            if (m_iInitializeType == 3)
            {
                bIsInitialize = InitializeNewAmazonWebMailMailbox(ref strError);
            }
            if (strFolderId != null && strFolderId != "")
            {
                bIsInitialize = UpdateLastFolder(strFolderId, ref strError);
            }
            m_bIsInitializeNewService = false;
            return bIsInitialize;
        }
        /// <summary>
        /// Returns the unique id of the current folder, or null when no folder is open.
        /// </summary>
        public String GetCurFolderId()
        {
            Folder pFolderInfo = m_pCurrentExchangeFolderInfo;
            if (pFolderInfo != null)
            {
                return pFolderInfo.Id.UniqueId;
            }
            return null;
        }
        /// <summary>
        /// Returns the unique id of the root folder, or null when none is set.
        /// </summary>
        public String GetRootFolderId()
        {
            Folder pFolderInfo = m_pRootExchangeFolderInfo;
            if (pFolderInfo != null)
            {
                return pFolderInfo.Id.UniqueId;
            }
            return null;
        }
        /// <summary>
        /// Maps each EWS MAPI type to the Aspose PropertyDataType with the same meaning.
        /// ObjectArray and any type not listed give Unspecified.
        /// </summary>
        public PropertyDataType GetMapiPropertyDataType(MapiPropertyType pEWSDataType)
        {
            PropertyDataType iMapiPropertyDataType = PropertyDataType.Unspecified;

            switch (pEWSDataType)
            {
                case MapiPropertyType.ApplicationTime:
                    {
                        iMapiPropertyDataType = PropertyDataType.FloatingTime;
                        break;
                    }
                case MapiPropertyType.ApplicationTimeArray:
                    {
                        iMapiPropertyDataType = PropertyDataType.MultipleFloatingTime;
                        break;
                    }
                case MapiPropertyType.Binary:
                    {
                        iMapiPropertyDataType = PropertyDataType.Binary;
                        break;
                    }
                case MapiPropertyType.BinaryArray:
                    {
                        iMapiPropertyDataType = PropertyDataType.MultipleBinary;
                        break;
                    }
                case MapiPropertyType.Boolean:
                    {
                        iMapiPropertyDataType = PropertyDataType.Boolean;
                        break;
                    }
                case MapiPropertyType.CLSID:
                    {
                        iMapiPropertyDataType = PropertyDataType.Guid;
                        break;
                    }
                case MapiPropertyType.CLSIDArray:
                    {
                        iMapiPropertyDataType = PropertyDataType.MultipleGuid;
                        break;
                    }
                case MapiPropertyType.Currency:
                    {
                        iMapiPropertyDataType = PropertyDataType.Currency;
                        break;
                    }
                case MapiPropertyType.CurrencyArray:
                    {
                        iMapiPropertyDataType = PropertyDataType.MultipleCurrency;
                        break;
                    }
                case MapiPropertyType.Double:
                    {
                        iMapiPropertyDataType = PropertyDataType.Floating64;
                        break;
                    }
                case MapiPropertyType.DoubleArray:
                    {
                        iMapiPropertyDataType = PropertyDataType.MultipleFloating64;
                        break;
                    }
                case MapiPropertyType.Error:
                    {
                        iMapiPropertyDataType = PropertyDataType.ErrorCode;
                        break;
                    }
                case MapiPropertyType.Float:
                    {
                        iMapiPropertyDataType = PropertyDataType.Floating32;
                        break;
                    }
                case MapiPropertyType.FloatArray:
                    {
                        iMapiPropertyDataType = PropertyDataType.MultipleFloating32;
                        break;
                    }
                case MapiPropertyType.Integer:
                    {
                        iMapiPropertyDataType = PropertyDataType.Integer32;
                        break;
                    }
                case MapiPropertyType.IntegerArray:
                    {
                        iMapiPropertyDataType = PropertyDataType.MultipleInteger32;
                        break;
                    }
                case MapiPropertyType.Long:
                    {
                        iMapiPropertyDataType = PropertyDataType.Integer64;
                        break;
                    }
                case MapiPropertyType.LongArray:
                    {
                        iMapiPropertyDataType = PropertyDataType.MultipleInteger64;
                        break;
                    }
                case MapiPropertyType.Null:
                    {
                        iMapiPropertyDataType = PropertyDataType.Null;
                        break;
                    }
                case MapiPropertyType.Object:
                    {
                        iMapiPropertyDataType = PropertyDataType.Object;
                        break;
                    }
                // Shares the Unspecified result with the default case, so a caller cannot tell an
                // object array from an unknown type.
                case MapiPropertyType.ObjectArray:
                    {
                        iMapiPropertyDataType = PropertyDataType.Unspecified;
                        break;
                    }
                case MapiPropertyType.Short:
                    {
                        iMapiPropertyDataType = PropertyDataType.Integer16;
                        break;
                    }
                case MapiPropertyType.ShortArray:
                    {
                        iMapiPropertyDataType = PropertyDataType.MultipleInteger16;
                        break;
                    }
                case MapiPropertyType.SystemTime:
                    {
                        iMapiPropertyDataType = PropertyDataType.Time;
                        break;
                    }
                case MapiPropertyType.SystemTimeArray:
                    {
                        iMapiPropertyDataType = PropertyDataType.MultipleTime;
                        break;
                    }
                // EWS has only one String type, and it always maps to PropertyDataType.String,
                // never to String8.
                case MapiPropertyType.String:
                    {
                        iMapiPropertyDataType = PropertyDataType.String;
                        break;
                    }
                case MapiPropertyType.StringArray:
                    {
                        iMapiPropertyDataType = PropertyDataType.MultipleString;
                        break;
                    }
                default:
                    {
                        iMapiPropertyDataType = PropertyDataType.Unspecified;
                        break;
                    }
            }
            return iMapiPropertyDataType;
        }
        /// <summary>
        /// Fetches a message without its MIME content. The property set is the full email list plus
        /// attachments, the three recipient lists, the item class and the body. A null id returns
        /// null without contacting the server; an empty id is passed on.
        /// </summary>
        public EmailMessage GetWithoutMimeEmailMessage(String strItemId, ref char[] strError)
        {
            if (strItemId == null)
            {
                return null;
            }
            PropertySet pEmailPropertyList = m_pExchangeEWSPropertyObject.GetEmailPropertyList();
            pEmailPropertyList.Add(ItemSchema.HasAttachments);
            pEmailPropertyList.Add(ItemSchema.Attachments);
            pEmailPropertyList.Add(EmailMessageSchema.ToRecipients);
            pEmailPropertyList.Add(EmailMessageSchema.BccRecipients);
            pEmailPropertyList.Add(EmailMessageSchema.CcRecipients);
            pEmailPropertyList.Add(ItemSchema.ItemClass);
            pEmailPropertyList.Add(ItemSchema.Body);
            return GetMessageUsingPropertySet(strItemId, pEmailPropertyList, ref strError);
        }
        /// <summary>
        /// Fetches a message with its raw MIME content. The property set is the email list without
        /// MIME, plus attachments, the item class and MimeContent. Only a null id is rejected here.
        /// </summary>
        public EmailMessage GetEmailMessage(String strItemId, ref char[] strError)
        {
            if (strItemId == null)
            {
                return null;
            }
            PropertySet pEmailPropertyList = m_pExchangeEWSPropertyObject.GetEmailExceptMimeContentPropertyList();
            pEmailPropertyList.Add(ItemSchema.HasAttachments);
            pEmailPropertyList.Add(ItemSchema.Attachments);
            pEmailPropertyList.Add(ItemSchema.ItemClass);
            pEmailPropertyList.Add(ItemSchema.MimeContent);
            return GetMessageUsingPropertySet(strItemId, pEmailPropertyList, ref strError);
        }
        /// <summary>
        /// Used when the MIME content could not be read. It requests the full email list with
        /// attachments and recipients, but not the item class or body. It returns null when there
        /// is no service or the id is null or empty.
        /// </summary>
        public EmailMessage GetMimeContentFailedEmailMessage(String strMessageId, ref char[] strError)
        {
            if (m_pExchangeService != null && strMessageId != null && strMessageId != "")
            {
                PropertySet pEmailPropertyList = m_pExchangeEWSPropertyObject.GetEmailPropertyList();
                pEmailPropertyList.Add(ItemSchema.HasAttachments);
                pEmailPropertyList.Add(ItemSchema.Attachments);
                pEmailPropertyList.Add(EmailMessageSchema.ToRecipients);
                pEmailPropertyList.Add(EmailMessageSchema.BccRecipients);
                pEmailPropertyList.Add(EmailMessageSchema.CcRecipients);
                return GetMessageUsingPropertySet(strMessageId, pEmailPropertyList, ref strError);
            }
            return null;
        }
        /// <summary>
        /// Builds a readable label for a property definition in error text. A tag takes priority,
        /// then a name, then a numeric id, each followed by its property set when it has one. A
        /// null definition gives an empty string.
        /// </summary>
        public String GetPropertyName(ExtendedPropertyDefinition exPropDef)
        {
            if (exPropDef == null)
            {
                return "";
            }
            String strPropName = String.Empty;

            if (exPropDef.Tag != null)
            {
                // Convert.ToString with base 16 writes lowercase hex with no leading zeros.
                // Example: tag 26 gives "[Tag:] 0x1a, 0n26".
                strPropName = String.Format(CultureInfo.CurrentCulture,
                    "[Tag:] 0x{0}, 0n{1}", Convert.ToString(Convert.ToInt32(exPropDef.Tag), 16), Convert.ToString(exPropDef.Tag));
            }
            else if (exPropDef.Name != null)
            {
                // When a GUID is set it is printed. Otherwise the label shows the name of the
                // default property set.
                if (exPropDef.PropertySetId != null)
                {
                    Guid gPropSetId = (Guid)exPropDef.PropertySetId;
                    strPropName = String.Format(CultureInfo.CurrentCulture,
                    "[Name:] {0} \n[PropSet:] {1}", exPropDef.Name, gPropSetId);
                }
                else
                {

                    DefaultExtendedPropertySet propSet = (DefaultExtendedPropertySet)exPropDef.PropertySet;
                    strPropName = String.Format(CultureInfo.CurrentCulture,
                    "[Name:] {0} \n[PropSet:] {1}", exPropDef.Name, propSet );
                }
            }
            else
            {
                if (exPropDef.PropertySetId != null)
                {
                    Guid gPropSetId = (Guid)exPropDef.PropertySetId;
                    strPropName = String.Format(CultureInfo.CurrentCulture,
                        "[PropId:] 0x{0}, 0n{1} \n[PropSet:] {2}", Convert.ToString(Convert.ToInt32(exPropDef.Id), 16), Convert.ToString(exPropDef.Id), gPropSetId);
                }
                else
                {
                    DefaultExtendedPropertySet propSet = (DefaultExtendedPropertySet)exPropDef.PropertySet;
                    strPropName = String.Format(CultureInfo.CurrentCulture,
                        "[PropId:] 0x{0}, 0n{1} \n[PropSet:] {2}", Convert.ToString(Convert.ToInt32(exPropDef.Id), 16), Convert.ToString(exPropDef.Id), propSet);
                }
            }
            return strPropName;
        }
        /// <summary>
        /// Turns a service response into multi-line text: the error code, each error detail as key
        /// and value, the message, and one line for each error property. Any exception thrown while
        /// building the text leaves the result empty, so a partly built text is never returned.
        /// </summary>
        public String AppendServiceResponse(ServiceResponse response)
        {
            if (response == null)
            {
                return "";
            }
            String strOut = "";

            try
            {
                StringBuilder stbOut = new StringBuilder();
                stbOut.AppendLine("ErrorCode: " + response.ErrorCode);
                if (response.ErrorDetails.Count > 0)
                {
                    stbOut.AppendLine("ErrorDetails:");
                    foreach (String strKey in response.ErrorDetails.Keys)
                    {
                        stbOut.AppendLine(strKey + ": " + response.ErrorDetails[strKey]);
                    }
                }
                stbOut.AppendLine("ErrorMessage: " + response.ErrorMessage);
                if (response.ErrorProperties.Count > 0)
                {
                    stbOut.AppendLine("ErrorProperties:");
                    foreach (PropertyDefinitionBase pPropDef in response.ErrorProperties)
                    {
                        ExtendedPropertyDefinition exPropDef;

                        // The exact type is compared, so a subclass of ExtendedPropertyDefinition
                        // takes the other branch.
                        if (pPropDef.GetType() == typeof(ExtendedPropertyDefinition))
                        {
                            exPropDef = (ExtendedPropertyDefinition)pPropDef;
                            stbOut.AppendLine(GetPropertyName(exPropDef));

                        }
                        else
                        {
                            // A definition that is not a PropertyDefinition makes the cast throw.
                            // The exception is caught here, and that entry is skipped without
                            // affecting the rest of the text.
                            try
                            {
                                PropertyDefinition pPropertyDef = (PropertyDefinition)pPropDef;
                                if (pPropertyDef != null && pPropertyDef.Name != null && pPropertyDef.Type != null)
                                {
                                    String strTemp = "Name: " + pPropertyDef.Name + ", Type: " + pPropertyDef.Type;
                                    stbOut.AppendLine(strTemp);
                                }

                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                strOut = stbOut.ToString();
            }
            catch (Exception)
            {
            }
            return strOut;
        }
        /// <summary>
        /// Turns a multi-valued Aspose MAPI property into a typed array. It handles 32-bit integers
        /// read from the raw bytes, strings of either width, and byte arrays; every other type
        /// returns null.
        /// </summary>
        public Array GetMultiValueArray(MapiProperty pMapiProperty)
        {
            if (pMapiProperty == null)
            {
                return null;
            }
            Array pValueArray = null;
            Int32 iIndex;
            PropertyDataType iMapiPropertyDataType = (PropertyDataType)pMapiProperty.DataType;

            if (iMapiPropertyDataType == PropertyDataType.MultipleInteger32)
            {
                byte[] data = pMapiProperty.Data;
                // One element is created for each complete 4-byte group. Example: 8 bytes give two
                // integers.
                pValueArray = Array.CreateInstance(typeof(Int32), data.Length / 4);
                Int32 iCompleteLong;
                Int32 iBitLeftShift;
                Int32 iArray;
                Int32 iIndexArray = 0;
                for (iIndex = 0; iIndex < data.Length; iIndex += 4)
                {
                    iCompleteLong = 0;
                    //Append bits togather
                    for (iBitLeftShift = 0, iArray = 0; iBitLeftShift < 32; iBitLeftShift += 8, iArray++)
                    {
                        // Byte k of each group is shifted left by 8 × k, so the first byte is the
                        // lowest. Example: bytes 0x10 0x27 0x00 0x00 give 0x2710, which is 10 000.
                        iCompleteLong = iCompleteLong | (data[iArray + iIndex] << iBitLeftShift);
                    }
                    pValueArray.SetValue(iCompleteLong, iIndexArray++);
                }
            }
            else if ((iMapiPropertyDataType == PropertyDataType.MultipleString) ||
                   (iMapiPropertyDataType == PropertyDataType.MultipleString8))
            {
                List<object> arrObjectValue;
                Int32 iItemsCount;
                String strValue;
                // The cast throws InvalidCastException when GetValue returns anything other than a
                // List<object>.
                arrObjectValue = (List<object>)pMapiProperty.GetValue();
                iItemsCount = arrObjectValue.Count;
                pValueArray = System.Array.CreateInstance(typeof(System.String), iItemsCount);
                for (iIndex = 0; iIndex < iItemsCount; iIndex++)
                {
                    strValue = (String)arrObjectValue[iIndex];
                    pValueArray.SetValue(strValue, iIndex);
                }
            }
            else if (iMapiPropertyDataType == PropertyDataType.MultipleBinary)
            {
                List<Object> arrObjectValue = (List<object>)pMapiProperty.GetValue();
                int iItemsCount = arrObjectValue.Count;
                pValueArray = Array.CreateInstance(typeof(byte[]), iItemsCount);
                for (iIndex = 0; iIndex < iItemsCount; iIndex++)
                {
                    object oTemp = arrObjectValue[iIndex];
                    pValueArray.SetValue(oTemp, iIndex);
                }
            }
            return pValueArray;

        }
        /// <summary>
        /// Turns 1, 2 and 3 into Home, Business and Other. Any other value gives None.
        /// </summary>
        public PhysicalAddressIndex GetPhysicalAddressIndex(Int32 iMapiValue)
        {
            PhysicalAddressIndex iMapiValueToEWS = PhysicalAddressIndex.None;

            switch (iMapiValue)
            {
                case 1:
                    {
                        iMapiValueToEWS = PhysicalAddressIndex.Home;
                        break;
                    }
                case 2:
                    {
                        iMapiValueToEWS = PhysicalAddressIndex.Business;
                        break;
                    }
                case 3:
                    {
                        iMapiValueToEWS = PhysicalAddressIndex.Other;
                        break;
                    }
            }
            return iMapiValueToEWS;
        }

        /// <summary>
        /// Turns a numeric file-as code into a FileAsMapping. Code 0 gives Empty, and any code not
        /// listed gives None.
        /// </summary>
        public FileAsMapping GetFileAsMappingValue(int iMapiValue)
        {
            FileAsMapping iMapiValueToEWS = FileAsMapping.None;

            switch (iMapiValue)
            {
                case 0x0000:
                    {
                        iMapiValueToEWS = FileAsMapping.Empty;
                        break;
                    }
                case 0x8017:
                    {
                        iMapiValueToEWS = FileAsMapping.LastCommaFirst;
                        break;
                    }
                case 0x8018:
                    {
                        iMapiValueToEWS = FileAsMapping.CompanyLastCommaFirst;
                        break;
                    }
                case 0x8019:
                    {
                        iMapiValueToEWS = FileAsMapping.LastCommaFirstCompany;
                        break;
                    }
                case 0x8030:
                    {
                        iMapiValueToEWS = FileAsMapping.LastFirst;
                        break;
                    }
                case 0x8031:
                    {
                        iMapiValueToEWS = FileAsMapping.LastSpaceFirst;
                        break;
                    }
                case 0x8032:
                    {
                        iMapiValueToEWS = FileAsMapping.CompanyLastFirst;
                        break;
                    }
                case 0x8033:
                    {
                        iMapiValueToEWS = FileAsMapping.CompanyLastSpaceFirst;
                        break;
                    }
                case 0x8034:
                    {
                        iMapiValueToEWS = FileAsMapping.LastFirstCompany;
                        break;
                    }
                case 0x8035:
                    {
                        iMapiValueToEWS = FileAsMapping.LastSpaceFirstCompany;
                        break;
                    }
                case 0x8036:
                    {
                        iMapiValueToEWS = FileAsMapping.LastFirstSuffix;
                        break;
                    }
                case 0x8037:
                    {
                        iMapiValueToEWS = FileAsMapping.FirstSpaceLast;
                        break;
                    }
                case 0x8038:
                    {
                        iMapiValueToEWS = FileAsMapping.LastFirstMiddleSuffix;
                        break;
                    }
            }
            return iMapiValueToEWS;
        }
        /// <summary>
        /// Turns a numeric MAPI type code, written here in decimal, into an EWS MapiPropertyType.
        /// Codes 30 and 31 both give String, and 4126 and 4127 both give StringArray.
        /// </summary>
        public MapiPropertyType GetEWSPropertyDataType(int iDatatype)
        {
            // An unmatched code keeps this ApplicationTime start value, so it cannot be told apart
            // from code 7.
            MapiPropertyType iMapiPropertyType = MapiPropertyType.ApplicationTime;

            switch (iDatatype)
            {
                case 1:
                    {
                        iMapiPropertyType = MapiPropertyType.Null;
                        break;
                    }
                case 2:
                    {
                        iMapiPropertyType = MapiPropertyType.Short;
                        break;
                    }
                case 3:
                    {
                        iMapiPropertyType = MapiPropertyType.Integer;
                        break;
                    }
                case 4:
                    {
                        iMapiPropertyType = MapiPropertyType.Float;
                        break;
                    }
                case 5:
                    {
                        iMapiPropertyType = MapiPropertyType.Double;
                        break;
                    }
                case 6:
                    {
                        iMapiPropertyType = MapiPropertyType.Currency;
                        break;
                    }
                case 7:
                    {
                        iMapiPropertyType = MapiPropertyType.ApplicationTime;
                        break;
                    }
                case 10:
                    {
                        iMapiPropertyType = MapiPropertyType.Error;
                        break;
                    }
                case 11:
                    {
                        iMapiPropertyType = MapiPropertyType.Boolean;
                        break;
                    }
                case 13:
                    {
                        iMapiPropertyType = MapiPropertyType.Object;
                        break;
                    }
                case 20:
                    {
                        iMapiPropertyType = MapiPropertyType.Long;
                        break;
                    }
                case 30:
                    {
                        iMapiPropertyType = MapiPropertyType.String;
                        break;
                    }
                case 31:
                    {
                        iMapiPropertyType = MapiPropertyType.String;
                        break;
                    }
                case 64:
                    {
                        iMapiPropertyType = MapiPropertyType.SystemTime;
                        break;
                    }
                case 72:
                    {
                        iMapiPropertyType = MapiPropertyType.CLSID;
                        break;
                    }
                case 258:
                    {
                        iMapiPropertyType = MapiPropertyType.Binary;
                        break;
                    }
                case 4098:
                    {
                        iMapiPropertyType = MapiPropertyType.ShortArray;
                        break;
                    }
                case 4099:
                    {
                        iMapiPropertyType = MapiPropertyType.IntegerArray;
                        break;
                    }
                case 4100:
                    {
                        iMapiPropertyType = MapiPropertyType.FloatArray;
                        break;
                    }
                case 4101:
                    {
                        iMapiPropertyType = MapiPropertyType.DoubleArray;
                        break;
                    }
                case 4102:
                    {
                        iMapiPropertyType = MapiPropertyType.CurrencyArray;
                        break;
                    }
                case 4103:
                    {
                        iMapiPropertyType = MapiPropertyType.ApplicationTimeArray;
                        break;
                    }
                case 4116:
                    {
                        iMapiPropertyType = MapiPropertyType.LongArray;
                        break;
                    }
                case 4126:
                    {
                        iMapiPropertyType = MapiPropertyType.StringArray;
                        break;
                    }
                case 4127:
                    {
                        iMapiPropertyType = MapiPropertyType.StringArray;
                        break;
                    }
                case 4160:
                    {
                        iMapiPropertyType = MapiPropertyType.SystemTimeArray;
                        break;
                    }
                case 4168:
                    {
                        iMapiPropertyType = MapiPropertyType.CLSIDArray;
                        break;
                    }
                case 4354:
                    {
                        iMapiPropertyType = MapiPropertyType.BinaryArray;
                        break;
                    }
            }
            return iMapiPropertyType;
        }
        /// <summary>
        /// Returns false when the lowercased item class contains any listed text anywhere, not only
        /// at the start. A null class returns true. Example: "REPORT.IPM.TaskRequest.Accept"
        /// contains "ipm.taskrequest" and returns false, while "IPM.Note" returns true.
        /// </summary>
        public Boolean IsItemClassMigrate(String strItemClass)
        {
            if (strItemClass == null)
            {
                return true;
            }
            Boolean bIsValid = true;

            strItemClass = strItemClass.ToLower();
            if (strItemClass.IndexOf("ipm.abchperson") != -1)
            {
                bIsValid = false;
            }
            else if (strItemClass.IndexOf("ipm.calendarsharing") != -1)
            {
                bIsValid = false;
            }
            else if (strItemClass.IndexOf("ipm.controlflowmessage") != -1)
            {
                bIsValid = false;
            }
            else if (strItemClass.IndexOf("ipm.file") != -1)
            {
                bIsValid = false;
            }
            else if (strItemClass.IndexOf("ipm.groupmailbox") != -1)
            {
                bIsValid = false;
            }
            else if (strItemClass.IndexOf("ipm.recall") != -1)
            {
                bIsValid = false;
            }
            else if (strItemClass.IndexOf("ipm.taskrequest") != -1)
            {
                bIsValid = false;
            }
            else if (strItemClass.IndexOf("report.ipm.schedule.meeting") != -1)
            {
                bIsValid = false;
            }
            return bIsValid;
        }
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(Boolean bDisposing)
        {
            if (bDisposing)
            {
                try
                {
                    DestroyManager();
                }
                finally
                {
                    m_objST_DEFAULT_FOLDER_MANAGER.Dispose();
                }
            }
        }

        /// <summary>
        /// Releases everything through Dispose(true), then tells the runtime that no finalizer
        /// needs to run for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
