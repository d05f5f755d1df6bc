/*
 * A callback that receives a channel id together with its old and new commit ids.
 */
using System;

namespace BELBEDOR.Core.Services.Repo
{
    public interface IOnCommittedListener
    {
        void OnCommitted(String channelId, String oldCommitId, String newCommitId);
    }
}
