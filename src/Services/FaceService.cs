/*
 * Checks whether an image holds at least one face by sending it to the Azure Face API, and reports
 * the answer through FaceServiceStatus instead of a return value. Dedect sets the status to
 * Running, builds a client with Authenticate and awaits DetectFaceExtract. DetectFaceExtract
 * shrinks large images, runs detection and sets Found or NotFound. Because Dedect returns void,
 * callers poll the status, and any exception during detection also ends as NotFound.
 */
using Microsoft.Azure.CognitiveServices.Vision.Face;
using Microsoft.Azure.CognitiveServices.Vision.Face.Models;
using Microsoft.Rest;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace ZalriVo.DeviceCheck.Services
{
    public class FaceService
    {
        // Specify the Face API key.
        private const string SUBSCRIPTION_KEY = "YOUR_FACE_SUBSCRIPTION_KEY";

        private FaceServiceStatus _faceServiceStatus = FaceServiceStatus.Running;

        public FaceServiceStatus FaceServiceStatus { get => _faceServiceStatus; private set { } }

        // Specify the Face API endpoint.
        private const string ENDPOINT = "https://face-endpoint.example/";
        private const string RECOGNITION_MODEL4 = "recognition_04";
        /// <summary>
        /// Callers cannot await this method. They read FaceServiceStatus until it leaves Running;
        /// a detection that fails ends as NotFound.
        /// </summary>
        public async void Dedect(byte[] image)
        {
            _faceServiceStatus = FaceServiceStatus.Running;
            using IFaceClient faceClient = Authenticate(ENDPOINT, SUBSCRIPTION_KEY);
            try
            {
                await DetectFaceExtract(faceClient, image, RECOGNITION_MODEL4);
            }
            catch (Exception)
            {
                _faceServiceStatus = FaceServiceStatus.NotFound;
            }
        }
        public static IFaceClient Authenticate(string endpoint, string key)
        {
            return new FaceClient(new ApiKeyServiceClientCredentials(key)) { Endpoint = endpoint };
        }
        public async Task DetectFaceExtract(IFaceClient client, byte[] image, string recognitionModel)
        {
            // Images above 1,000,000 bytes go to the platform IImageService with 1000 by 1000
            // before upload; smaller ones are sent as they are.
            if (image.Length > 1000000)
            {
                image = DependencyService.Resolve<IImageService>().ResizeImage(image, 1000, 1000);

            }
            Stream stream = new MemoryStream(image);
            stream.Seek(0, SeekOrigin.Begin);
            // Asks for face IDs with a time to live of 86400 seconds (one day), using the
            // detection_03 model, with no landmarks and no attributes.
            IList<DetectedFace> faceList = await client.Face.DetectWithStreamAsync(stream, true, false, null, recognitionModel: recognitionModel,returnRecognitionModel:false, detectionModel:"detection_03",faceIdTimeToLive:86400);
            if (faceList != null && faceList.Count > 0)
            {
                _faceServiceStatus = FaceServiceStatus.Found;
            }
            else
            {
                _faceServiceStatus = FaceServiceStatus.NotFound;
            }
                stream.Dispose();
        }
    }
}
