/*
 * Event arguments carrying a list of update responses and update metadata; both stay null until
 * their setters run.
 */
using System;
using System.Collections.Generic;

public sealed partial class UpdateResponseArgs : EventArgs
{

    private List<UpdateResponseData> updateResponses;

    private UpdateMetadata metadata;





    public UpdateResponseArgs()
    {

    }



    public List<UpdateResponseData> GetUpdateResponses()
    {

        return updateResponses;

    }



    /// <summary>
    /// Keeps the caller's list itself, so later changes to it show through GetUpdateResponses.
    /// </summary>
    public void SetUpdateResponses(List<UpdateResponseData> data)
    {

        updateResponses = data;

    }



    public UpdateMetadata GetMetadata()
    {

        return metadata;

    }



    public void SetMetadata(UpdateMetadata value)
    {

        metadata = value;

    }

}
