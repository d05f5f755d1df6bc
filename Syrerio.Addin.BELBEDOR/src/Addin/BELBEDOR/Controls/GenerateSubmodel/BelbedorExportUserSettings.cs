/*
 * Keeps the exporter's per-user settings in roaming application settings, with string properties
 * for connection details and two encoded collections. Commit ids live in CommitIds as ";key,value"
 * entries. AddCommitId and GetLatestCommit rebuild a dictionary from that string on every call,
 * and AddCommitId writes it back and saves. Selected channels live in SelectedChannels as
 * ';'-joined channel strings, which PopulateSelectedChannels parses into an in-memory list once
 * per instance; each add or remove rewrites the string from that list. Upgraded channels are kept
 * as a list of "channel::subscription::projectId" keys.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Syrerio.Genesys.Connector.PrireVex.Plugin.Helpers;

namespace Syrerio.Addin.BELBEDOR.Controls.GenerateSubmodel
{
    [SettingsManageability(SettingsManageability.Roaming)]
    public class BelbedorExportUserSettings : ApplicationSettingsBase
    {
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Host 
        {
            get
            {
                return (string)this["Host"];
            }
            set
            {
                this["Host"] = value;
            }
        }

        /// <summary>
        /// Getter only, so this value stays at its default unless the saved settings hold another
        /// one.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("GENESYS")]
        public string DataSourceType
        {
            get
            {
                return (string)this["DataSourceType"];
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("GENESYS")]
        public string DataSource
        {
            get
            {
                return (string)this["DataSource"];
            }
            set
            {
                this["DataSource"] = value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Port
        {
            get
            {
                return (string)this["Port"];
            }
            set
            {
                this["Port"] = value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string UserName 
        {
            get
            {
                return (string)this["UserName"];
            }
            set
            {
                this["UserName"] = value;
            }
        }

        /// <summary>
        /// Encoded form of the commit-id map; the setter is private, so changes go through
        /// AddCommitId, which keeps the string and the saved settings in step.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string CommitIds 
        {
            get
            {
                return (string)this["CommitIds"];
            }
            private set
            {
                this["CommitIds"] = value;
            }
        }

        /// <summary>
        /// Starts empty on each instance. AddCommitId and GetLatestCommit reload it from CommitIds
        /// before use, so entries already stored are kept in the saved string.
        /// </summary>
        private Dictionary<string, string> _commitIdDictionary = new Dictionary<string, string>();

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool IsExport
        {
            get
            {
                return (bool)this["IsExport"];
            }
            set
            {
                this["IsExport"] = value;
            }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SelectedChannels
        {
            get
            {
                return (string)this["SelectedChannels"];
            }
            private set
            {
                this["SelectedChannels"] = value;
            }
        }

        /// <summary>
        /// Parsed copy of SelectedChannels; it is filled once, guarded by
        /// _isSelectedChannelsPopulated, and each later write converts it back into the string.
        /// </summary>
        private List<BELBEDORSelectedChannel> _selectedChannelsCollection = new List<BELBEDORSelectedChannel>();
        private bool _isSelectedChannelsPopulated = false;
        /// <summary>
        /// Separates a key from its value in CommitIds, and is passed to BELBEDORSelectedChannel
        /// for reading or building one channel string.
        /// </summary>
        private const char _dictKeyValueDelimiter = ',';
        /// <summary>
        /// Separates whole entries in both CommitIds and SelectedChannels.
        /// </summary>
        private const char _dictEntryDelimiter = ';';

        /// <summary>
        /// Callers add to the returned list in place; SetChannelWasUpgraded does this and then
        /// saves.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public List<string> UpgradedChannels
        {
            get
            {
                return (List<string>)this["UpgradedChannels"];
            }
            private set
            {
                this["UpgradedChannels"] = value;
            }
        }

        /// <summary>
        /// Returns the live list, not a copy, and does not call PopulateSelectedChannels, so it can
        /// be empty until a method that populates it has run.
        /// </summary>
        public List<BELBEDORSelectedChannel> SelectedChannelCollection
        {
            get
            {
                return _selectedChannelsCollection;
            }
        }

        public void AddCommitId(string key, string commitId)
        { 
            // A null or empty key is ignored and nothing is saved. Otherwise the string is re-read
            // first, then the key is set or overwritten and everything is saved. Example:
            // CommitIds ";a,1" with AddCommitId("b", "2") becomes ";a,1;b,2".
            if (!string.IsNullOrEmpty(key))
            {
                _commitIdDictionary = ConvertToDictionary();
                _commitIdDictionary[key] = commitId;
                CommitIds = ConvertCommitDictToString();
                Save();
            }
        }

        public void AddSelectedChannel(string channelName, Guid projectId, Guid viewpointId, Guid packageId, string subscriptionName, bool skipSave = false)
        {
            // All five parts must be set: an empty name or subscription, or an empty Guid for any
            // of the three ids, throws ArgumentNullException before anything changes.
            if (string.IsNullOrEmpty(channelName))
            {
                throw new ArgumentNullException(nameof(channelName));
            }
            else if (Guid.Empty.Equals(projectId))
            {
                throw new ArgumentNullException(nameof(projectId));
            }
            else if (Guid.Empty.Equals(viewpointId))
            {
                throw new ArgumentNullException(nameof(viewpointId));
            }
            else if (Guid.Empty.Equals(packageId))
            {
                throw new ArgumentNullException(nameof(packageId));
            }
            else if (string.IsNullOrEmpty(subscriptionName))
            {
                throw new ArgumentNullException(nameof(subscriptionName));
            }

            PopulateSelectedChannels();

            // Existence is tested by comparing channel strings, so adding a channel that is
            // already stored changes nothing and does not save.
            var selectedChanTuple = DoesSelectedChannelExist(channelName, projectId, viewpointId, packageId, subscriptionName);

            if (!selectedChanTuple.Item1)
            {
                _selectedChannelsCollection.Add(selectedChanTuple.Item2);
                SelectedChannels = ConvertSelectedChannelsToString();

                // skipSave lets a caller add several channels and save once; SelectedChannels is
                // still updated in memory.
                if (!skipSave)
                {
                    Save();
                }
            }
        }

        public void RemoveSelectedChannel(string channelName, Guid projectId, Guid viewpointId, Guid packageId, string subscriptionName)
        {
            PopulateSelectedChannels();

            var selectedChanTuple = DoesSelectedChannelExist(channelName, projectId, viewpointId, packageId, subscriptionName);

            // Only a match already in the list is removed; the instance returned is the stored
            // one, so Remove gets that exact object.
            if (selectedChanTuple.Item1)
            {
                _selectedChannelsCollection.Remove(selectedChanTuple.Item2);
                SelectedChannels = ConvertSelectedChannelsToString();
                Save();
            }
        }

        public List<BELBEDORSelectedChannel> GetChannelsForProject(Guid projectId)
        {
            PopulateSelectedChannels();
            return _selectedChannelsCollection.Where(c => c.ProjectId.Equals(projectId)).ToList();
        }

        /// <summary>
        /// Changes only the in-memory list; SelectedChannels is not rewritten and nothing is saved
        /// here.
        /// </summary>
        public void ClearChannelsForProject(Guid projectId)
        {
            PopulateSelectedChannels();
            foreach (var sc in _selectedChannelsCollection.Where(c => c.ProjectId.Equals(projectId)).ToList())
            {
                _selectedChannelsCollection.Remove(sc);
            }
        }

        public string GetLatestCommit(string key)
        {
            _commitIdDictionary = ConvertToDictionary();
            var rtnVal = string.Empty;

            // A null key, or one not stored, yields string.Empty rather than null.
            if (key != null && _commitIdDictionary.ContainsKey(key))
            {
                rtnVal = _commitIdDictionary[key];
            }

            return rtnVal;
        }

        public void SetChannelWasUpgraded(string channelName, string subscriptionName, Guid projectId)
        {
            // The key format must match CanUpgradeChannel's; channel "A" with subscription "S"
            // gives "A::S::" followed by the project Guid.
            UpgradedChannels.Add($"{channelName}::{subscriptionName}::{projectId.ToString()}");
            Save();
        }

        /// <summary>
        /// True only when the channel::subscription::project key is not yet in UpgradedChannels.
        /// </summary>
        private bool CanUpgradeChannel(string channelName, string subscriptionName, Guid projectId)
        {
            var upgradedChannel = $"{channelName}::{subscriptionName}::{projectId.ToString()}";
            return !UpgradedChannels.Contains(upgradedChannel);
        }

        /// <summary>
        /// Splits on ';' and then on ','. Any piece that does not give exactly two parts is
        /// skipped, which drops the empty first piece left by the leading ';' and any entry whose
        /// key or value holds a ','. Example: ";a,1;b,2" gives {a:1, b:2}.
        /// </summary>
        private Dictionary<string, string> ConvertToDictionary()
        {
            var commitIds = new Dictionary<string, string>();

            foreach (var kVal in CommitIds.Split(_dictEntryDelimiter))
            {
                var pair = kVal.Split(_dictKeyValueDelimiter);
                if (pair.Length == 2)
                {
                    commitIds.Add(pair[0], pair[1]);
                }
            }

            return commitIds;
        }

        /// <summary>
        /// Each entry is written with a leading ';', so the result starts with the separator, which
        /// ConvertToDictionary tolerates. An empty dictionary gives an empty string.
        /// </summary>
        private string ConvertCommitDictToString()
        {
            var commitIdsString = string.Empty;

            foreach (var key in _commitIdDictionary.Keys)
            {
                commitIdsString += $"{_dictEntryDelimiter}{key}{_dictKeyValueDelimiter}{_commitIdDictionary[key]}";
            }

            return commitIdsString;
        }

        private string ConvertSelectedChannelsToString()
        {
            // Each entry's text comes from BELBEDORSelectedChannel.ToString;
            // PopulateSelectedChannels reads that text back through the channel constructor.
            return string.Join<BELBEDORSelectedChannel>(_dictEntryDelimiter.ToString(), _selectedChannelsCollection.ToArray());
        }

        private void PopulateSelectedChannels()
        {
            if (!_isSelectedChannelsPopulated)
            {
                if (!string.IsNullOrEmpty(SelectedChannels))
                {
                    var channelsArray = SelectedChannels.Split(_dictEntryDelimiter);

                    foreach (var sc in channelsArray)
                    {
                        var newChannel = new BELBEDORSelectedChannel(sc, _dictKeyValueDelimiter);

                        // Entries whose parsed ProjectId is empty are left out of the list.
                        if (!Guid.Empty.Equals(newChannel.ProjectId))
                        {
                            _selectedChannelsCollection.Add(newChannel);
                        }
                    }
                }

                _isSelectedChannelsPopulated = true;
            }
        }

        /// <summary>
        /// Builds a candidate channel from the arguments and compares its string with each stored
        /// channel's string. It returns (true, stored instance) on a match, (false, candidate) when
        /// none matches, and (false, null) when the candidate's ProjectId is empty.
        /// </summary>
        private (bool, BELBEDORSelectedChannel) DoesSelectedChannelExist(string channelName, Guid projectId, Guid viewpointId, Guid packageId, string subscriptionName)
        {
            var inputChan = BELBEDORSelectedChannel.ConstructChannelString(channelName, projectId, viewpointId, packageId, subscriptionName, _dictKeyValueDelimiter);

            if (Guid.Empty.Equals(inputChan.ProjectId))
            {
                return (false, null);
            }
            else
            {
                var inputChanString = inputChan.ToString();
                var exists = false;

                foreach (var chan in _selectedChannelsCollection)
                {
                    if (inputChanString.Equals(chan.ToString()))
                    {
                        exists = true;
                        inputChan = chan;
                        break;
                    }
                }
                return (exists, inputChan);
            }
        }

        private bool ReadSelectedChannelCollection(bool isAdd, string channelName, Guid projectId, Guid viewpointId, Guid packageId, string subscriptionName)
        {
            return false;
        }

    }

}
