/*
 * Defines two voicemail upload shapes: one carrying raw audio bytes and settings in its body, and
 * a form shape that takes the audio as an ASP.NET Core uploaded file.
 */
using Microsoft.AspNetCore.Http;
using System.Runtime.Serialization;

namespace CYVITIX.Uam.Contract.Models
{
    [DataContract]
    public class UploadVoicemailRequest
    {
        /// <summary>
        /// Data starts as an empty array, not null, when no bytes are given.
        /// </summary>
        [DataMember(Order = 1)]
        public byte[] Data { get; set; } = [];

        /// <summary>
        /// These constants are not data members, so they are never serialized; they name the header
        /// keys for the file name and user id.
        /// </summary>
        public const string FileNameHeader = "X-FileName";
        public const string UserIdHeader = "X-User-Id";
       
        [DataMember(Order = 2)]
        public bool? SendVoicemailEmail { get; set; }

        [DataMember(Order = 3)]
        public bool? EnableVoicemail { get; set; }

        [DataMember(Order = 4)]
        public string? AudioMessage { get; set; }

        [DataMember(Order =5)]
        public string? UserId { get; set; }

        [DataMember(Order= 6)]
        public string? DataFileName { get; set; }

        [DataMember(Order = 7)]
        public string? Voice { get; set; }

        [DataMember(Order = 8)]
        public string? Accent { get; set; }
    }

    [DataContract]
    public sealed class UploadUserVoicemailFormRequest
    {
        [DataMember(Order = 1)]
        public bool? EnableVoicemail { get; set; }

        [DataMember(Order = 2)]
        public bool? SendVoicemailEmail { get; set; }

        [DataMember(Order = 3)]
        public string? AudioMessage { get; set; }

        [DataMember(Order = 4)]
        public IFormFile? AudioFile { get; set; }
    }
}
