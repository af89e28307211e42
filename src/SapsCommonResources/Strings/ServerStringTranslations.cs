/*
 * Exposes localized server strings as static read-only properties. Each one fetches the text
 * stored under its key from ResourceManager for resourceCulture. The key is mostly the English
 * text itself, and the property name is that text with spaces, hyphens and punctuation replaced by
 * underscores. Each read looks the string up again, so the result follows resourceCulture as it is
 * at that moment.
 */
namespace SapsCommonResources {
    internal partial class ServerStringTranslations {
        internal static string X_ray_images_ordered {
            get {
                return ResourceManager.GetString("X-ray images ordered", resourceCulture);
            }
        }
        /// <summary>
        /// The trailing underscore stands for the colon in the key. It keeps this name apart from
        /// X_ray_images_ordered, and the two keys are separate resources.
        /// </summary>
        internal static string X_ray_images_ordered_ {
            get {
                return ResourceManager.GetString("X-ray images ordered:", resourceCulture);
            }
        }
        /// <summary>
        /// The region variants share one prefix and differ only in the body region named in the
        /// key, so each needs its own translation.
        /// </summary>
        internal static string X_ray_images_ordered_for_abdominal_region {
            get {
                return ResourceManager.GetString("X-ray images ordered for abdominal region", resourceCulture);
            }
        }
        internal static string X_ray_images_ordered_for_cervical_region {
            get {
                return ResourceManager.GetString("X-ray images ordered for cervical region", resourceCulture);
            }
        }
        internal static string X_ray_images_ordered_for_chest_region {
            get {
                return ResourceManager.GetString("X-ray images ordered for chest region", resourceCulture);
            }
        }
        internal static string X_ray_images_ordered_for_lower_arm_region {
            get {
                return ResourceManager.GetString("X-ray images ordered for lower arm region", resourceCulture);
            }
        }
        internal static string X_ray_images_ordered_for_lower_leg_region {
            get {
                return ResourceManager.GetString("X-ray images ordered for lower leg region", resourceCulture);
            }
        }
        internal static string X_ray_images_ordered_for_pelvis_region {
            get {
                return ResourceManager.GetString("X-ray images ordered for pelvis region", resourceCulture);
            }
        }
        internal static string X_ray_images_ordered_for_upper_arm_region {
            get {
                return ResourceManager.GetString("X-ray images ordered for upper arm region", resourceCulture);
            }
        }
        internal static string X_ray_images_ordered_for_upper_leg_region {
            get {
                return ResourceManager.GetString("X-ray images ordered for upper leg region", resourceCulture);
            }
        }
        /// <summary>
        /// ResourceManager.GetString returns null when no resource set in the fallback chain holds
        /// the key, so callers can receive null.
        /// </summary>
        internal static string Yellow {
            get {
                return ResourceManager.GetString("Yellow", resourceCulture);
            }
        }
        /// <summary>
        /// The key includes the trailing colon, which appears in the name as the final underscore.
        /// </summary>
        internal static string You_have_chosen_to_save_on_external_media_which_gives_you_extra_options_ {
            get {
                return ResourceManager.GetString("You have chosen to save on external media which gives you extra options:", resourceCulture);
            }
        }
        /// <summary>
        /// Zero_ and Zeroed_ keys are distinct entries: the command form and the past-tense form
        /// each need their own translation.
        /// </summary>
        internal static string Zero_ABP {
            get {
                return ResourceManager.GetString("Zero ABP", resourceCulture);
            }
        }
        internal static string Zero_CVP {
            get {
                return ResourceManager.GetString("Zero CVP", resourceCulture);
            }
        }
        internal static string Zero_PAP {
            get {
                return ResourceManager.GetString("Zero PAP", resourceCulture);
            }
        }
        internal static string Zero_Pressures {
            get {
                return ResourceManager.GetString("Zero Pressures", resourceCulture);
            }
        }
        internal static string Zeroed_ABP_transducer {
            get {
                return ResourceManager.GetString("Zeroed ABP transducer", resourceCulture);
            }
        }
        internal static string Zeroed_all_pressure_transducer {
            get {
                return ResourceManager.GetString("Zeroed all pressure transducer", resourceCulture);
            }
        }
        internal static string Zeroed_CVP_transducer {
            get {
                return ResourceManager.GetString("Zeroed CVP transducer", resourceCulture);
            }
        }
        internal static string Zeroed_PAP_transducer {
            get {
                return ResourceManager.GetString("Zeroed PAP transducer", resourceCulture);
            }
        }
        /// <summary>
        /// Unlike the others, this key is an identifier rather than display text, so its shown text
        /// comes entirely from the resource file.
        /// </summary>
        internal static string ZeroPressTwoLine {
            get {
                return ResourceManager.GetString("ZeroPressTwoLine", resourceCulture);
            }
        }
    }
}
