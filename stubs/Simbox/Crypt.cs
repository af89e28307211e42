// Stand-in for the Simbox SDK's Crypt, which can't be had: an AES cipher over an inner stream,
// with a key and IV derived from this stand-in's own passphrase. It reads when decrypting and
// writes when encrypting the encrypted scenario entries (*.cy8).
using System;
using System.IO;
using System.Security.Cryptography;

namespace Simbox
{
    public class Crypt : Stream
    {
        public enum Direction
        {
            Encrypt,
            Decrypt,
        }

        private const string Passphrase = "SapsCommonResources stand-in passphrase";
        private static readonly byte[] Salt = { 0x53, 0x69, 0x6d, 0x62, 0x6f, 0x78, 0x2d, 0x63, 0x79, 0x38 };

        private readonly Direction direction;
        private readonly CryptoStream cryptoStream;

        public Crypt(Stream inner, Direction direction)
        {
            this.direction = direction;
            using (var keyBytes = new Rfc2898DeriveBytes(Passphrase, Salt, 1000))
            using (var aes = Aes.Create())
            {
                aes.Key = keyBytes.GetBytes(32);
                aes.IV = keyBytes.GetBytes(16);
                ICryptoTransform transform = direction == Direction.Encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor();
                this.cryptoStream = new CryptoStream(inner, transform,
                    direction == Direction.Encrypt ? CryptoStreamMode.Write : CryptoStreamMode.Read);
            }
        }

        public void FlushFinal()
        {
            if (this.direction == Direction.Encrypt)
            {
                this.cryptoStream.FlushFinalBlock();
            }
        }

        public override bool CanRead
        {
            get { return this.direction == Direction.Decrypt; }
        }

        public override bool CanWrite
        {
            get { return this.direction == Direction.Encrypt; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override long Length
        {
            get { throw new NotSupportedException(); }
        }

        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return this.cryptoStream.Read(buffer, offset, count);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            this.cryptoStream.Write(buffer, offset, count);
        }

        public override void Flush()
        {
            this.cryptoStream.Flush();
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.cryptoStream.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
