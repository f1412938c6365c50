// Stand-in for the Atlas server: makes random passwords and rates the complexity of a password.
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace CALBEREL.Atlas.User
{
    public static class ATPasswordGenerator
    {
        private const string Lower = "abcdefghijkmnopqrstuvwxyz";
        private const string Upper = "ABCDEFGHJKLMNPQRSTUVWXYZ";
        private const string Digits = "23456789";

        /// <summary>A random password of the given length that meets the given complexity.</summary>
        public static string CreatePassword(ATUserPasswordComplexity a_complexity, int a_length)
        {
            string[] groups;
            switch (a_complexity)
            {
                case ATUserPasswordComplexity.High:
                    groups = new[] { Lower, Upper, Digits };
                    break;
                case ATUserPasswordComplexity.Middle:
                    groups = new[] { Lower, Digits };
                    break;
                default:
                    groups = new[] { Lower };
                    break;
            }

            int length = Math.Max(a_length, groups.Length);
            string all = string.Concat(groups);
            var result = new char[length];
            using (var random = RandomNumberGenerator.Create())
            {
                // first one character of each group, then any
                for (int i = 0; i < length; i++)
                {
                    string pool = i < groups.Length ? groups[i] : all;
                    result[i] = pool[Next(random, pool.Length)];
                }

                // shuffle, so that the groups do not stand in front
                for (int i = length - 1; i > 0; i--)
                {
                    int j = Next(random, i + 1);
                    char c = result[i];
                    result[i] = result[j];
                    result[j] = c;
                }
            }

            return new string(result);
        }

        /// <summary>The highest complexity level the password meets.</summary>
        public static ATUserPasswordComplexity GetComplexity(string a_password)
        {
            if (string.IsNullOrEmpty(a_password) || !a_password.Any(char.IsLetter))
            {
                return ATUserPasswordComplexity.None;
            }

            bool digit = a_password.Any(char.IsDigit);
            if (digit && a_password.Any(char.IsUpper) && a_password.Any(char.IsLower))
            {
                return ATUserPasswordComplexity.High;
            }

            return digit ? ATUserPasswordComplexity.Middle : ATUserPasswordComplexity.Low;
        }

        private static int Next(RandomNumberGenerator a_random, int a_max)
        {
            var bytes = new byte[4];
            a_random.GetBytes(bytes);
            return (int)(BitConverter.ToUInt32(bytes, 0) % (uint)a_max);
        }
    }
}
