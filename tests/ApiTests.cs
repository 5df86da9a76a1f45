/*
 * Checks ClsApi against the token and collection endpoints, and checks ClsSecurity's password
 * round trip. Post sets the OAuth client with the given secret, wraps one cheque with the given
 * image bytes in a Root and returns ApiCall's answer. The Hopper and Programs objects are disposed
 * at the end of the test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AlmeRia;
using Newtonsoft.Json;
using Xunit;

namespace Tests
{
    public class ApiTests
    {
        private static string Post(string secret, byte[] front, byte[] back)
        {
            InputParameter.authRequest = new AuthTokenRequest { ExternalGetTokenURL = "http://localhost:8086/token", client_id = "almeria-branch", client_secret = secret, grant_type = "client_credentials", scope = "cheque.collection" };
            var cheque = new chequeScannedImageList { micr = "C1<A2<", frontImage = front, backImage = back, serialNo = 1 };
            // The non-ASCII requestId makes the answer check fail if the text is not carried as
            // UTF-8 both ways.
            var root = new Root { requestMessage = new requestMessage { requestId = "API-ü1", message = new message { chequeScannedImageList = new List<chequeScannedImageList> { cheque } } } };
            return new ClsApi().ApiCall(JsonConvert.SerializeObject(root), null);
        }

        [Fact]
        public void ApiCallPostsTheRootWithItsImages()
        {
            using (var hopper = new Hopper())
            using (new Programs(hopper))
            {
                byte[] front = Hopper.Image(System.Drawing.Color.White, 1);
                byte[] back = Hopper.Image(System.Drawing.Color.Gray, 2);
                Assert.Contains("Received 1 cheque(s) for request API-ü1", Post("branch-secret", front, back));
                // "{}" lacks the cheque list and is refused, so the files numbered 0001 can only
                // come from the first Post.
                Assert.Equal("Error occured during Api Request", new ClsApi().ApiCall("{}", null));
                Assert.Equal(front, File.ReadAllBytes(Path.Combine(Programs.Received, "0001-1.front.jpeg")));
                Assert.Equal(back, File.ReadAllBytes(Path.Combine(Programs.Received, "0001-1.rear.jpeg")));

                // A wrong secret is refused at the token step, so ApiCall reports that step's
                // error.
                Assert.Equal("Error occured during AuthToken Request", Post("wrong-secret", front, back));
            }
        }

        [Fact]
        public void PasswordsDecryptToWhatWasEncrypted()
        {
            string stored = ClsSecurity.EncryptPassword("branch-secret");
            Assert.NotEqual("branch-secret", stored);
            Assert.Equal("branch-secret", ClsSecurity.DecryptPassword(stored));
        }
    }
}
