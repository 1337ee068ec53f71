// Stand-in for the Azure Face client (Microsoft.Azure.CognitiveServices.Vision.Face): no service is
// called; it finds one face for each "face" written in the picture it is given.
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Azure.CognitiveServices.Vision.Face.Models;
using Microsoft.Rest;

namespace Microsoft.Azure.CognitiveServices.Vision.Face
{
    public interface IFaceOperations
    {
    }

    public interface IFaceClient : System.IDisposable
    {
        IFaceOperations Face { get; }
    }

    public class ApiKeyServiceClientCredentials : ServiceClientCredentials
    {
        public ApiKeyServiceClientCredentials(string subscriptionKey)
        {
        }
    }

    public class FaceClient : IFaceClient, IFaceOperations
    {
        public FaceClient(ServiceClientCredentials credentials)
        {
        }

        public string Endpoint { get; set; }

        public IFaceOperations Face => this;

        public void Dispose()
        {
        }
    }

    public static class FaceOperationsExtensions
    {
        /// <summary>
        /// Unlike the Azure client, which calls the Face service, this reads the stream as text and
        /// gives one empty DetectedFace per "face" in it, ignoring every other argument.
        /// </summary>
        public static async Task<IList<DetectedFace>> DetectWithStreamAsync(this IFaceOperations operations, Stream image,
            bool? returnFaceId = true, bool? returnFaceLandmarks = false, IList<FaceAttributeType> returnFaceAttributes = null,
            string recognitionModel = null, bool? returnRecognitionModel = false, string detectionModel = null,
            int? faceIdTimeToLive = 86400, CancellationToken cancellationToken = default)
        {
            var picture = await new StreamReader(image).ReadToEndAsync();
            var faces = new List<DetectedFace>();
            for (var at = picture.IndexOf("face"); at >= 0; at = picture.IndexOf("face", at + 4))
                faces.Add(new DetectedFace());
            return faces;
        }
    }

    namespace Models
    {
        public class DetectedFace
        {
        }

        public enum FaceAttributeType
        {
        }
    }
}
